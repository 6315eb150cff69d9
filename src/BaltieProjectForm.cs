/*
 * Builds a dance-hall scene with the form's own Baltie and then plays a timed show with four more
 * Balties, a moving camera and music. Animation() creates the dancers and resets every Baltie
 * before calling MainAnimationThread. MainAnimationThread builds the hall through Postav_sal,
 * places and shows the dancers, and starts one camera thread and four dance threads. It then
 * blocks on a key press; afterwards Animation joins the animation threads and exits the
 * application. All hall-building helpers move the single baltie0, so each one starts wherever the
 * previous call left it.
 */
using System;
using System.Drawing;
using SGP;
using SGP.XUtility;
using SGP.XSpace;
using SGP.Baltie;
using Microsoft.DirectX;
using System.Windows.Forms;


namespace BaltieProject
{
	public class BaltieProjectForm : BaltieForm
	{
		/// <summary>
		/// The form's own Baltie, assigned in InitializeBalties; only it conjures the hall and
		/// never dances.
		/// </summary>
		private Baltie baltie0;
		/// <summary>
		/// Dancers created in InitializeBalties; each is driven by exactly one animation thread.
		/// </summary>
		private Baltie baltie1;
		private Baltie baltie2;
		private Baltie baltie3;
		private Baltie baltie5;

		public BaltieProjectForm()
		{
			InitializeInstance();
		}

		public static void Main()
		{
			Application.EnableVisualStyles();
			Application.DoEvents();
			Application.Run(new BaltieProjectForm());
		}

		protected override void Animation(IXThread thisThread)
		{
			// Must run before the loop below so the four new dancers are also reset to the origin
			// with direction 0.
			InitializeBalties();
			
			foreach (Baltie baltie in BaltieSpace.Balties)
			{
				baltie.SetPosition(0, 0, 0);
				baltie.Direction = 0.0F;
			}

			// With a debugger attached, exceptions are left unhandled so the debugger can catch
			// them. Otherwise thread-abort exceptions are swallowed and any other exception is
			// shown in a dialog.
			if (System.Diagnostics.Debugger.IsAttached)
				MainAnimationThread();
			else
			{
				try
				{
					MainAnimationThread();
				}
				catch (System.Threading.ThreadAbortException) {}
				catch (XThreadAbortException) {}
				catch (Exception exc)
				{
					new XRtlExceptionDialog().ShowDialog(exc);
				}
			}

			// Waits for the threads started in MainAnimationThread before closing the application.
			SGP.XSpace.XSpace.JoinAnimationThreads();
			Application.Exit();
		}

		private void InitializeInstance()
		{
			PrepareBaltieSprite();
			this.Text = "Taneční sál - SGP Baltie 4 C#";
		}

		private void InitializeBalties()
		{
			baltie0 = this.Baltie;
			baltie1 = new Baltie(System.Drawing.Color.FromArgb(255, 36, 0));
			this.BaltieSpace.Add(this.baltie1);
			baltie2 = new Baltie(System.Drawing.Color.FromArgb(255, 255, 0));
			this.BaltieSpace.Add(this.baltie2);
			baltie3 = new Baltie(System.Drawing.Color.FromArgb(0, 170, 0));
			this.BaltieSpace.Add(this.baltie3);
			baltie5 = new Baltie(System.Drawing.Color.FromArgb(255, 255, 255));
			this.BaltieSpace.Add(this.baltie5);
		}

		private void MainAnimationThread()
		{
			// Set before Postav_sal, so the whole hall is built at this speed.
			baltie0.Speed = 10;
		
			Panel.SkyBox = new XSkyBox(new XBoxTextures(typeof(XSkyBox), "SGPRTL.Images.SkyBox.jpg"));

			Postav_sal();
		
			// Baltíci se vytvoří jak potřebují.
		
			baltie1.SetPosition(-5,0,5);
			// The TurnRight calls set the dancers' headings, but baltie3 and baltie5 are then
			// overwritten by the Direction assignments to 270.
			baltie1.TurnRight();
			
			baltie2.SetPosition(-6,0,6);
			baltie2.TurnRight();

			baltie3.SetPosition(-6,0,7);
			baltie3.TurnRight();

			baltie5.SetPosition(-5,0,8);
			baltie5.TurnRight();

			// Přemístění porotců na jejich místa.


			baltie3.Direction = 270;
			baltie5.Direction = 270;

			// Zobrazí vše v S3D.

			baltie1.Show();
			baltie3.Show();
			baltie2.Show();
			baltie5.Show();

			// Vytvoření animačních vláken.

			new XAnimationThread(new XThreadStart(_AnimationThread1)).Start();
			// The music is added after the camera thread has started but before the four dance
			// threads.
			BaltieSpace.AudioTable.AddAudio("music.wav");
			new XAnimationThread(new XThreadStart(_AnimationThread8)).Start();
			new XAnimationThread(new XThreadStart(_AnimationThread15)).Start();
			new XAnimationThread(new XThreadStart(_AnimationThread22)).Start();
			new XAnimationThread(new XThreadStart(_AnimationThread29)).Start();
			// Keeps this method, and so Animation, from reaching JoinAnimationThreads until a key
			// is pressed.
			Panel.WaitForKey();
		}
		
		// Vytvoření prezentace.
		
		private void _AnimationThread1(IXThread thisThread)
		{
			// Five relative camera moves, each passed 1.0. They are separated by WaitForKey pauses
			// of 3 and then 5, so the tour's timing depends on these waits.
			Panel.ViewportController.AnimateRelative(XViewportMouseControllerState.CreateDgr(new Vector3(4, (float)6.5, 2), 0, -90, 14), 1.0);
			Panel.WaitForKey(3.0);
			Panel.ViewportController.AnimateRelative(XViewportMouseControllerState.CreateDgr(new Vector3(0,0,25),0,-89,0),1.0);
			Panel.WaitForKey(5.0);
			Panel.ViewportController.AnimateRelative(XViewportMouseControllerState.CreateDgr(new Vector3(-4,(float)6,-4),0,0,17),1.0);
			Panel.WaitForKey(5.0);
			Panel.ViewportController.AnimateRelative(XViewportMouseControllerState.CreateDgr(new Vector3(-8,0,0),0,-29,0),1.0);
			Panel.WaitForKey(5.0);
			Panel.ViewportController.AnimateRelative(XViewportMouseControllerState.CreateDgr(new Vector3(-10,-10,0),0,0,-44),1.0);
		}
		
		// Vytvoření tance.

		private void _AnimationThread8(IXThread thisThread)
		{
			// Legenda.
		
			for (int i = 0; i < 2 ; i++ )
			{
				baltie1.TurnLeft();
				baltie1.TurnRight();

				baltie1.TurnLeft();
				baltie1.TurnRight();
			
				baltie1.TurnLeft();
				baltie1.TurnRight();

				baltie1.TurnLeft();
				baltie1.TurnRight();
			
				baltie1.TurnLeft();
				baltie1.TurnRight();
			
				baltie1.TurnLeft();
				baltie1.TurnRight();
			
			};

			// Second phase: 2 passes of 2 identical figures, giving 4 figures. Each figure is Go,
			// GoUp, GoDown, TurnLeft, TurnRight(5) and Recede.
			for (int i = 0; i < 2; i++)
			{
				baltie1.Go();
				baltie1.GoUp();
				baltie1.GoDown();
				baltie1.TurnLeft();
				baltie1.TurnRight(5);
				baltie1.Recede();

				baltie1.Go();
				baltie1.GoUp();
				baltie1.GoDown();
				baltie1.TurnLeft();
				baltie1.TurnRight(5);
				baltie1.Recede();
			};
		
			// A loop with a bound of 1 runs once: 6 more TurnLeft/TurnRight pairs to close the
			// dance.
			for (int i = 0; i < 1; i++)
			{
				baltie1.TurnLeft();
				baltie1.TurnRight();

				baltie1.TurnLeft();
				baltie1.TurnRight();
			
				baltie1.TurnLeft();
				baltie1.TurnRight();

				baltie1.TurnLeft();
				baltie1.TurnRight();
			
				baltie1.TurnLeft();
				baltie1.TurnRight();
			
				baltie1.TurnLeft();
				baltie1.TurnRight();
			};
		}
		
		// Vytvoření tance.
		
		private void _AnimationThread15(IXThread thisThread)
		{
			// Legenda.
		
			for (int i = 0; i < 2 ; i++ )
			{
				baltie2.TurnLeft();
				baltie2.TurnRight();

				baltie2.TurnLeft();
				baltie2.TurnRight();
			
				baltie2.TurnLeft();
				baltie2.TurnRight();

				baltie2.TurnLeft();
				baltie2.TurnRight();
			
				baltie2.TurnLeft();
				baltie2.TurnRight();
			
				baltie2.TurnLeft();
				baltie2.TurnRight();
			
			};

			for (int i = 0; i < 2; i++)
			{
				baltie2.Go();
				baltie2.GoUp();
				baltie2.GoDown();
				baltie2.TurnLeft();
				baltie2.TurnRight(5);
				baltie2.Recede();

				baltie2.Go();
				baltie2.GoUp();
				baltie2.GoDown();
				baltie2.TurnLeft();
				baltie2.TurnRight(5);
				baltie2.Recede();
			};
		
			for (int i = 0; i < 1; i++)
			{
				baltie2.TurnLeft();
				baltie2.TurnRight();

				baltie2.TurnLeft();
				baltie2.TurnRight();
			
				baltie2.TurnLeft();
				baltie2.TurnRight();

				baltie2.TurnLeft();
				baltie2.TurnRight();
			
				baltie2.TurnLeft();
				baltie2.TurnRight();
			
				baltie2.TurnLeft();
				baltie2.TurnRight();
			};
		}
		
		// Vytvoření tance.
		
		private void _AnimationThread22(IXThread thisThread)
		{
			// Legenda.
		
			for (int i = 0; i < 2 ; i++ )
			{
				baltie3.TurnLeft();
				baltie3.TurnRight();

				baltie3.TurnLeft();
				baltie3.TurnRight();
			
				baltie3.TurnLeft();
				baltie3.TurnRight();

				baltie3.TurnLeft();
				baltie3.TurnRight();
			
				baltie3.TurnLeft();
				baltie3.TurnRight();
			
				baltie3.TurnLeft();
				baltie3.TurnRight();
			
			};

			for (int i = 0; i < 2; i++)
			{
				baltie3.Go();
				baltie3.GoUp();
				baltie3.GoDown();
				baltie3.TurnLeft();
				baltie3.TurnRight(5);
				baltie3.Recede();

				baltie3.Go();
				baltie3.GoUp();
				baltie3.GoDown();
				baltie3.TurnLeft();
				baltie3.TurnRight(5);
				baltie3.Recede();
			};
		
			for (int i = 0; i < 1; i++)
			{
				baltie3.TurnLeft();
				baltie3.TurnRight();

				baltie3.TurnLeft();
				baltie3.TurnRight();
			
				baltie3.TurnLeft();
				baltie3.TurnRight();

				baltie3.TurnLeft();
				baltie3.TurnRight();
			
				baltie3.TurnLeft();
				baltie3.TurnRight();
			
				baltie3.TurnLeft();
				baltie3.TurnRight();
			};
		}
		
		// Vytvoření tance.
		
		private void _AnimationThread29(IXThread thisThread)
		{
			// Legenda.
		
			for (int i = 0; i < 2 ; i++ )
			{
				baltie5.TurnLeft();
				baltie5.TurnRight();

				baltie5.TurnLeft();
				baltie5.TurnRight();
			
				baltie5.TurnLeft();
				baltie5.TurnRight();

				baltie5.TurnLeft();
				baltie5.TurnRight();
			
				baltie5.TurnLeft();
				baltie5.TurnRight();
			
				baltie5.TurnLeft();
				baltie5.TurnRight();
			
			};

			for (int i = 0; i < 2; i++)
			{
				baltie5.Go();
				baltie5.GoUp();
				baltie5.GoDown();
				baltie5.TurnLeft();
				baltie5.TurnRight(5);
				baltie5.Recede();

				baltie5.Go();
				baltie5.GoUp();
				baltie5.GoDown();
				baltie5.TurnLeft();
				baltie5.TurnRight(5);
				baltie5.Recede();
			};
		
			for (int i = 0; i < 1; i++)
			{
				baltie5.TurnLeft();
				baltie5.TurnRight();

				baltie5.TurnLeft();
				baltie5.TurnRight();
			
				baltie5.TurnLeft();
				baltie5.TurnRight();

				baltie5.TurnLeft();
				baltie5.TurnRight();
			
				baltie5.TurnLeft();
				baltie5.TurnRight();
			
				baltie5.TurnLeft();
				baltie5.TurnRight();
			};
		}

		// Vytváření 12 podlah.

		private void Podlaha()
		{
			// Conjures 12 tiles in a row, one before each Go. Recede(12) then returns to the row
			// start, and TurnLeft, Go, TurnRight shift one row sideways while restoring the
			// heading. Podlahx12 relies on this shift.
			for (int i = 0; i < 12; i++)
			{
				baltie0.Conjure("SGP.32.sgpm");
				baltie0.Go();
			}
			baltie0.Recede(12);
			baltie0.TurnLeft();
			baltie0.Go();
			baltie0.TurnRight();
		}

		// Vytváření 12 stěn.

		private void Stěna()
		{
			for (int i = 0; i < 12; i++)
			{
				// Turns right to conjure the wall piece beside the path, then turns back so Go
				// continues straight.
				baltie0.TurnRight();
				baltie0.Conjure("SGP.48.sgpm");
				baltie0.TurnLeft();
				baltie0.Go();
			}
		}

		// Vytváření 48 stěn.

		private void Stěnax4()
		{
			// One Go before the four sides, and a TurnRight plus Go at each corner.
			baltie0.Go();
			for (int i = 0; i < 4; i++)
			{
				Stěna();
				baltie0.TurnRight();
				baltie0.Go();
			}
		}

		// Vytváření 144 podlah.

		private void Podlahx12()
		{
			for (int i = 0; i < 12; i++)
			{
				Podlaha();
			}
		}
		
		// Vytváření stolů.

		private void Stolyxaxa()
		{
			// Ten tables per call. Postav_sal calls this once directly and Stolyxa2 calls it four
			// times, so 50 tables are conjured in total.
			for (int i = 0; i < 10; i++)
			{
				baltie0.Conjure("SGP.52.sgpm");
				baltie0.Go();
			}
		}

		private void Stolyxa2()
		{
			// Each side begins with Go and TurnRight before its ten tables.
			for (int i = 0; i < 4; i++)
			{
				baltie0.Go();
				baltie0.TurnRight();
				Stolyxaxa();
			}
		}

		// Vytvoření židlí.		

		private void zidlexa()
		{
			for (int i = 0; i < 10; i++)
			{
				// Each chair is conjured and then Baltie sidesteps right (turn, go, turn back),
				// keeping its heading.
				baltie0.Conjure("SGP.50.sgpm");
				baltie0.TurnRight();
				baltie0.Go();
				baltie0.TurnLeft();
			}
		}

		private void zidlexa2()
		{
			// Four passes of ten give 40 chairs; TurnRight and Recede after each pass set up the
			// next side.
			for (int i = 0; i < 4; i++ )
			{
				zidlexa();
				baltie0.TurnRight();
				baltie0.Recede();
			}
		}

		// Vytvoření 48 palisád.

		private void palisada()
		{
			for (int i = 0; i < 12; i++)
			{
				baltie0.TurnRight();
				baltie0.Conjure("SGP.34.sgpm");
				baltie0.TurnLeft();
				baltie0.Go();
			}
		}

		private void palisadax4()
		{
			// The same square as Stěnax4 but one level up. GoDown afterwards returns baltie0 to
			// floor level for the later steps.
			baltie0.GoUp();
			for (int i = 0; i < 4; i++)
			{
				palisada();
				baltie0.TurnRight();
				baltie0.Go();
			}
			baltie0.GoDown();
		}
		
		private void pohyb()
		{
			// A one-cell sidestep to the right that leaves the heading unchanged.
			baltie0.TurnRight();
			baltie0.Go();
			baltie0.TurnLeft();
		}
		
		// Konstrukce sálu.

		private void Postav_sal()
		{
			// Order matters: each helper continues from baltie0's position and heading left by the
			// one before, so the steps cannot be reordered or removed without shifting later
			// pieces.
			Podlahx12();
			Stěnax4();
			palisadax4();
			pohyb();
			Stolyxaxa();
			Stolyxa2();
			pohyb();
			zidlexa2();
		}
	}
}
