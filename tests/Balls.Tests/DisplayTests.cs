/*
 * Checks three things through the one shared Engine that EngineTest resets before each test: the
 * music picked for the menu and for a game screen, the frame-rate counter's one-second windows,
 * and the outline a CollisionObject draws. The music check drives the state manager with SetState
 * and Frame. The counter is fed a fixed 0.3-second GameTime. The outline is drawn into an
 * off-screen 64 x 64 target, whose pixels are read back and searched for red.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Media;
using Xunit;

namespace Balls.Tests
{
    public class DisplayTests : EngineTest
    {
        public DisplayTests(EngineFixture fixture) : base(fixture)
        {
        }

        [Fact]
        public void MenuSongRepeatsAndTheGameListHoldsEverySongWithEightLast()
        {
            SetState(new MenuState());
            CSoundSystem menuSound = E.m_SoundSystem;
            // The menu plays one song on repeat instead of cycling at random.
            Assert.False(menuSound.m_CycleRandom);
            Assert.Same(E.Content.Load<Song>("Sounds/ballsNwalls04"), menuSound.m_CurrentSong);
            Assert.True(MediaPlayer.IsRepeating);
            // Coming back to the menu keeps its music playing.
            SetState(new MenuState());
            Assert.Same(menuSound, E.m_SoundSystem);

            Frame(() => { });
            SetState(new DisplayHelpForDom());
            Assert.True(E.m_SoundSystem.m_CycleRandom);
            // The list is not public, so Field reads it by reflection, walking up the base types
            // until it finds the name.
            List<Song> songs = Field<List<Song>>(E.m_SoundSystem, "m_OnDeckSongs");
            // Nine distinct songs and nine in all means no song is queued twice.
            Assert.Equal(9, songs.Distinct().Count());
            Assert.Equal(9, songs.Count);
            Assert.Same(E.Content.Load<Song>("Sounds/ballsNwalls08"), songs.Last());
        }

        [Fact]
        public void FrameCounterCountsDrawsOverOneSecondWindows()
        {
            FrameRateCounter counter = new FrameRateCounter(E.Content);
            // Each call reports 0.3 s elapsed, so four Updates reach 1.2 s. The first window
            // closes on the fourth Update, having counted four Draws.
            GameTime step = new GameTime(TimeSpan.Zero, TimeSpan.FromSeconds(0.3));
            // The batch stays open across both loops because each counter Draw goes through it.
            E.m_SpriteBatch.Begin();
            for (int i = 0; i < 4; i++)
            {
                counter.Draw(step, E.m_SpriteBatch, false, E.m_Debug);
                counter.Update(step);
            }
            Assert.Equal(4, Field<int>(counter, "frameRate"));
            // 0.2 s carried over: three more windows of 0.3 s pass one second again.
            for (int i = 0; i < 3; i++)
            {
                counter.Draw(step, E.m_SpriteBatch, false, E.m_Debug);
                counter.Update(step);
            }
            E.m_SpriteBatch.End();
            Assert.Equal(3, Field<int>(counter, "frameRate"));
        }

        [Fact]
        public void CollisionObjectDrawsItsOutline()
        {
            // Drawing into a render target rather than the back buffer lets GetData read the
            // pixels back.
            RenderTarget2D target = new RenderTarget2D(E.GraphicsDevice, 64, 64);
            E.GraphicsDevice.SetRenderTarget(target);
            // After a transparent clear, any red pixel can only have come from the outline.
            E.GraphicsDevice.Clear(Color.Transparent);
            E.m_SpriteBatch.Begin();
            CollisionObject square = new CollisionObject(new List<Vector2> { new Vector2(10, 10), new Vector2(10, 50), new Vector2(50, 50), new Vector2(50, 10) }, 0);
            square.Draw(E.m_SpriteBatch, E.Content, Color.Red);
            E.m_SpriteBatch.End();
            E.GraphicsDevice.SetRenderTarget(null);
            Color[] pixels = new Color[64 * 64];
            target.GetData(pixels);
            target.Dispose();

            // Looks at the 3 x 3 block around (x, y), indexed row by row as y * 64 + x, so a line
            // off by one pixel still counts. For (30, 10) it checks x 29 to 31 and y 9 to 11.
            Func<int, int, bool> redNear = (x, y) =>
                Enumerable.Range(-1, 3).Any(dx => Enumerable.Range(-1, 3).Any(dy => pixels[(y + dy) * 64 + x + dx] == Color.Red));
            // The midpoints of the top, left, bottom and right sides.
            Assert.True(redNear(30, 10) && redNear(10, 30) && redNear(30, 50) && redNear(50, 30));
            // The centre and a point 10 pixels inside a corner stay clear, so the square is
            // outlined, not filled.
            Assert.False(redNear(30, 30) || redNear(20, 20));
            // One pixel thick: about the 160-pixel perimeter.
            Assert.InRange(pixels.Count(p => p == Color.Red), 150, 170);
        }
    }
}
