using System;
using System.IO;
using System.Reflection;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace Balls.Tests
{
    /// <summary>
    /// MonoGame keeps one Game at a time, so every test shares one Engine, started once.
    /// </summary>
    public class EngineFixture : IDisposable
    {
        public Engine Engine;
        public string SaveFile;
        readonly string DataHome;

        public EngineFixture()
        {
            // The storage stand-in keeps its containers under XDG_DATA_HOME.
            DataHome = Path.Combine(Path.GetTempPath(), "balls-tests-" + Guid.NewGuid().ToString("N"));
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", DataHome);
            SaveFile = Path.Combine(DataHome, "BallsNWalls", "HighScores.sav");
            Engine = new Engine();
            Engine.IsFixedTimeStep = false;
            Engine.InactiveSleepTime = TimeSpan.Zero;
            Engine.RunOneFrame();
        }

        public void Dispose()
        {
            Engine.Dispose();
            if (Directory.Exists(DataHome))
            {
                Directory.Delete(DataHome, true);
            }
        }
    }

    [CollectionDefinition("Engine")]
    public class EngineCollection : ICollectionFixture<EngineFixture>
    {
    }

    /// <summary>
    /// Gives input the way Engine.FillInput leaves it, then hands it to the manager or a state.
    /// Each test starts in the trial with nobody signed in and no storage device.
    /// </summary>
    [Collection("Engine")]
    public abstract class EngineTest : IDisposable
    {
        protected readonly Engine E;
        protected readonly EngineFixture F;
        protected readonly GameTime Time = new GameTime();

        protected EngineTest(EngineFixture fixture)
        {
            F = fixture;
            E = fixture.Engine;
            Guide.IsTrialMode = true;
            Gamer.SignedInGamers.Clear();
            E.m_SaveSystem.m_Device = null;
            E.m_SessionID = 0;
            Release();
        }

        public void Dispose()
        {
            Guide.IsTrialMode = true;
            Gamer.SignedInGamers.Clear();
            Release();
        }

        protected GameState Current { get { return E.m_GameStateManager.CurrentState; } }

        protected void SetState(GameState state)
        {
            E.m_GameStateManager.SetState(state, E);
        }

        protected void Release()
        {
            E.m_KeyboardState = E.m_oldKeyboardState = new KeyboardState();
            E.m_MouseState = E.m_oldMouseState = new MouseState();
            E.m_One_GamepadState = E.m_One_oldGamepadState = new GamePadState();
            E.m_Two_GamepadState = E.m_Two_oldGamepadState = new GamePadState();
        }

        /// <summary>
        /// One frame as Engine.Update runs it, with the input that set gives: the sound system,
        /// then the manager's input and update.
        /// </summary>
        protected void Frame(Action set)
        {
            Release();
            set();
            E.m_SoundSystem.Update(Time);
            E.m_GameStateManager.ProcessInput(E, Time, false);
            E.m_GameStateManager.Update(E, Time, false);
        }

        /// <summary>
        /// A fresh key press: down in this frame, up in the one before.
        /// </summary>
        protected void Key(Keys key)
        {
            Frame(() => E.m_KeyboardState = new KeyboardState(key));
        }

        protected void Click(int x, int y)
        {
            Frame(() => E.m_MouseState = new MouseState(x, y, 0, ButtonState.Pressed, ButtonState.Released, ButtonState.Released, ButtonState.Released, ButtonState.Released));
        }

        protected void Pad(PlayerIndex index, Buttons button)
        {
            GamePadState pressed = new GamePadState(Vector2.Zero, Vector2.Zero, 0, 0, button);
            Frame(() =>
            {
                if (index == PlayerIndex.One) E.m_One_GamepadState = pressed;
                if (index == PlayerIndex.Two) E.m_Two_GamepadState = pressed;
            });
        }

        /// <summary>
        /// Runs frames with no input until done holds or max frames pass.
        /// </summary>
        protected bool UpdateUntil(Func<bool> done, int max)
        {
            for (int i = 0; i < max && !done(); i++)
            {
                Frame(() => { });
            }
            return done();
        }

        internal PlayingGame StartGame(GameMode mode, int level)
        {
            PlayingGame game = new PlayingGame();
            game.SetGameMode(mode);
            game.StartLevelAtThis = level;
            SetState(game);
            return game;
        }

        /// <summary>
        /// Stops a ball where the test wants it, so the board is the same on every run.
        /// </summary>
        protected static void Hold(Ball ball, float x, float y)
        {
            ball.m_Velocity = Vector2.Zero;
            ball.Move(x - ball.m_Position.X, y - ball.m_Position.Y);
        }

        protected void UseDevice()
        {
            E.m_SaveSystem.GetDevice(PlayerIndex.One);
        }

        protected void WriteSave(string text)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(F.SaveFile));
            File.WriteAllText(F.SaveFile, text);
        }

        protected void DeleteSave()
        {
            if (File.Exists(F.SaveFile))
            {
                File.Delete(F.SaveFile);
            }
        }

        protected static T Field<T>(object target, string name)
        {
            Type type = target.GetType();
            FieldInfo field = null;
            while (field == null && type != null)
            {
                field = type.GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
                type = type.BaseType;
            }
            return (T)field.GetValue(target);
        }
    }
}
