// Stand-in for the SGP runtime library: Baltie, its space and its window. Nothing is drawn.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using SGP.XSpace;
using SGP.XUtility;

namespace SGP.Baltie
{
	public class Baltie
	{
		private readonly Color color;
		private int x;
		private int y;
		private int z;
		private float direction;
		private bool shown;

		public Baltie(Color color)
		{
			this.color = color;
		}

		internal BaltieSpace Space { get; set; }

		// Kept only: the stand-in's steps take no time.
		public int Speed { get; set; }

		// In degrees: 0 faces +Z and 90 faces +X.
		public float Direction
		{
			get { return direction; }
			set
			{
				direction = (value % 360 + 360) % 360;
				Changed();
			}
		}

		private int StepX
		{
			get { return (int)Math.Round(Math.Sin(direction * Math.PI / 180)); }
		}

		private int StepZ
		{
			get { return (int)Math.Round(Math.Cos(direction * Math.PI / 180)); }
		}

		public void SetPosition(int x, int y, int z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
			Changed();
		}

		public void Show()
		{
			shown = true;
			Changed();
		}

		public void Go()
		{
			SetPosition(x + StepX, y, z + StepZ);
		}

		public void Recede()
		{
			Recede(1);
		}

		public void Recede(int count)
		{
			SetPosition(x - count * StepX, y, z - count * StepZ);
		}

		public void GoUp()
		{
			SetPosition(x, y + 1, z);
		}

		public void GoDown()
		{
			SetPosition(x, y - 1, z);
		}

		public void TurnRight()
		{
			TurnRight(1);
		}

		public void TurnRight(int count)
		{
			Direction += 90 * count;
		}

		public void TurnLeft()
		{
			Direction -= 90;
		}

		// Puts the item on the tile that the Baltie faces; no model is loaded.
		public void Conjure(string name)
		{
			Space.Items.Add(name);
			XTrace.Write("conjure {0} at {1},{2},{3} facing {4}", name, x + StepX, y, z + StepZ, direction);
		}

		private void Changed()
		{
			if (shown)
				XTrace.Write("baltie {0},{1},{2} at {3},{4},{5} facing {6}", color.R, color.G, color.B, x, y, z, direction);
		}
	}

	public class BaltieSpace
	{
		public BaltieSpace()
		{
			Balties = new List<Baltie>();
			Items = new List<string>();
			AudioTable = new XAudioTable();
		}

		public List<Baltie> Balties { get; private set; }

		internal List<string> Items { get; private set; }

		public XAudioTable AudioTable { get; private set; }

		public void Add(Baltie baltie)
		{
			baltie.Space = this;
			Balties.Add(baltie);
		}
	}

	public class BaltieForm : Form
	{
		public BaltieForm()
		{
			BaltieSpace = new BaltieSpace();
			Panel = new XPanel();
			Controls.Add(Panel);
			KeyPreview = true;
		}

		public Baltie Baltie { get; private set; }

		public BaltieSpace BaltieSpace { get; private set; }

		public XPanel Panel { get; private set; }

		// Makes the form's own Baltie in its space; it is not shown.
		protected void PrepareBaltieSprite()
		{
			Baltie = new Baltie(Color.Empty);
			BaltieSpace.Add(Baltie);
		}

		protected virtual void Animation(IXThread thisThread)
		{
		}

		// The form is shown once: the animation starts then.
		protected override void OnShown(EventArgs e)
		{
			base.OnShown(e);
			new XAnimationThread(Animation).Start();
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown(e);
			Panel.PressKey();
		}
	}
}
