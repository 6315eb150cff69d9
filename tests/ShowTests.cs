using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace BaltieProject.Tests
{
	// One run of the program: Main, with the trace lines that it wrote until it returned.
	public class ProgramRun
	{
		public bool Ended;
		public List<string> Lines;

		public void Run()
		{
			StringWriter trace = new StringWriter();
			Console.SetOut(trace);
			BaltieProjectForm.Main();
			// Taken when Main returns, before any thread left running could add to it.
			Ended = true;
			Lines = trace.ToString().Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries).ToList();
		}

		public List<string> Starting(string start)
		{
			return Lines.Where(line => line.StartsWith(start)).ToList();
		}
	}

	// The show as it ships, then a show with music.wav taken away from beside the program. Both run on one
	// thread, as Mono's Windows Forms sends the quit message to the thread of the first window. A key is
	// pressed in the window every half second, as a user would, and any other window (the exception dialog)
	// is closed; two minutes at most.
	public class Runs
	{
		public static readonly string Music = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "music.wav");
		public readonly ProgramRun Show = new ProgramRun();
		public readonly ProgramRun WithoutMusic = new ProgramRun();
		public string Title;

		public Runs()
		{
			Thread main = new Thread(() =>
			{
				Show.Run();
				File.Move(Music, Music + ".away");
				try
				{
					WithoutMusic.Run();
				}
				finally
				{
					File.Move(Music + ".away", Music);
				}
			});
			main.IsBackground = true;
			main.SetApartmentState(ApartmentState.STA);
			main.Start();
			Stopwatch watch = Stopwatch.StartNew();
			while (!main.Join(500) && watch.Elapsed.TotalSeconds < 120)
			{
				foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
				{
					if (form is BaltieProjectForm)
					{
						Title = form.Text;
						typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { new KeyEventArgs(Keys.Space) });
					}
					else
						form.Invoke(new MethodInvoker(form.Close));
				}
			}
		}
	}

	public class ShowTests : IClassFixture<Runs>
	{
		private readonly Runs runs;
		private readonly ProgramRun show;

		public ShowTests(Runs runs)
		{
			this.runs = runs;
			show = runs.Show;
		}

		[Fact]
		public void TheWindowOpensWithItsTitle()
		{
			Assert.Equal("Taneční sál - SGP Baltie 4 C#", runs.Title);
		}

		[Fact]
		public void TheHallIsBuiltFromTheOriginOnATwelveTileSquare()
		{
			List<int[]> square = (from x in Enumerable.Range(-11, 12) from z in Enumerable.Range(1, 12) select new[] { x, z }).ToList();
			List<int[]> border = square.Where(tile => tile[0] == -11 || tile[0] == 0 || tile[1] == 1 || tile[1] == 12).ToList();
			List<int[]> sides = border.Where(tile => (tile[0] == -11 || tile[0] == 0) != (tile[1] == 1 || tile[1] == 12)).ToList();
			AssertItems("SGP.32", 144, square, 0);
			AssertItems("SGP.48", 48, border, 0);
			AssertItems("SGP.34", 48, border, 1);
			AssertItems("SGP.52", 50, sides, 0);
			AssertItems("SGP.50", 40, sides, 0);
		}

		private void AssertItems(string name, int count, List<int[]> tiles, int y)
		{
			List<string> placed = show.Starting("conjure " + name + ".sgpm ").Select(line => line.Split(' ')[3]).ToList();
			Assert.Equal(count, placed.Count);
			Assert.Equal(tiles.Select(tile => tile[0] + "," + y + "," + tile[1]).OrderBy(tile => tile), placed.Distinct().OrderBy(tile => tile));
		}

		[Fact]
		public void TheDancersAreShownAtTheirPlaces()
		{
			Assert.Equal(new[]
			{
				"baltie 255,36,0 at -5,0,5 facing 90",
				"baltie 0,170,0 at -6,0,7 facing 270",
				"baltie 255,255,0 at -6,0,6 facing 90",
				"baltie 255,255,255 at -5,0,8 facing 270"
			}, show.Starting("baltie ").Take(4));
		}

		[Fact]
		public void TheCameraMakesFiveMovesThatAddUp()
		{
			List<float[]> states = show.Starting("camera ").Select(line => line.Replace("camera at ", "").Replace(" angles ", ",").Split(',').Select(float.Parse).ToArray()).ToList();
			Assert.Equal(5, states.Count);
			float[] moves = { -22, -4, 21, 0, -118, -27 };
			Assert.Equal(states[0].Zip(moves, (first, move) => first + move), states[4]);
		}

		[Fact]
		public void TheMusicIsLoadedBeforeTheFirstDanceMove()
		{
			int loaded = show.Lines.IndexOf("audio music.wav " + new FileInfo(Runs.Music).Length + " bytes");
			Assert.InRange(loaded, 0, show.Lines.IndexOf(show.Starting("baltie ")[4]));
		}

		[Fact]
		public void EachDancerDancesAndEndsWhereItBegan()
		{
			foreach (string dancer in new[] { "255,36,0", "0,170,0", "255,255,0", "255,255,255" })
			{
				List<string> moves = show.Starting("baltie " + dancer + " ");
				// Shown, then 60 moves through 5 states: both facings, a step forward, a step up, and a step forward facing 0.
				Assert.Equal(61, moves.Count);
				Assert.Equal(5, moves.Distinct().Count());
				Assert.Equal(moves[0], moves[60]);
			}
		}

		[Fact]
		public void AKeyPressEndsTheShowOnceTheCameraAndTheDancersAreDone()
		{
			Assert.True(show.Ended);
			Assert.Equal(5, show.Starting("camera ").Count);
			Assert.Equal(4 * 61, show.Starting("baltie ").Count);
		}

		[Fact]
		public void AMissingMusicFileIsShownInTheDialogAndNoDancerMoves()
		{
			Assert.True(runs.WithoutMusic.Ended);
			Assert.Contains(runs.WithoutMusic.Lines, line => line.StartsWith("error ") && line.Contains("music.wav"));
			Assert.Equal(4, runs.WithoutMusic.Starting("baltie ").Count);
		}
	}
}
