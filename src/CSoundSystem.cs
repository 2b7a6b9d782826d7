/*
 * Plays the game's music and sound effects through the XNA MediaPlayer and SoundEffect classes.
 * Construction stops any playing music and loads every effect. When cycling is on, it also builds
 * a shuffled playlist and hooks the static ActiveSongChanged event, after first removing the
 * handler of the previously built system. Update is called each frame. It stops music while the
 * game lacks control of the player and resumes it when control returns. In cycling mode it also
 * moves to the next playlist entry when a song finishes. SetSong instead plays one song on repeat,
 * and the Play methods fire single effects.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace Balls
{
    public class CSoundSystem
    {
        /// <summary>
        /// Song last handed to MediaPlayer. Update replays it when the game regains control, and in
        /// cycling mode a null value makes Update start the playlist at its first entry.
        /// </summary>
        public Song m_CurrentSong;
        /// <summary>
        /// Playlist built by GenerateSongList: eight shuffled songs followed by ballsNwalls08,
        /// which is always the last entry.
        /// </summary>
        private List<Song> m_OnDeckSongs;
        private ContentManager m_Content;        
        /// <summary>
        /// Index into m_OnDeckSongs of the song now playing. It starts at -1, and GenerateSongList
        /// sets it to 0.
        /// </summary>
        private int m_OnDeckCounter;
        /// <summary>
        /// When true, the system steps through the playlist by itself. When false, music changes
        /// only through SetSong.
        /// </summary>
        public bool m_CycleRandom;

        // These exist due to a weird delay between song changes, so I can actualy
        // measure the time between ActiveSongChanged events...
        private float SoundChangeDelaySTART;
        private float SoundChangeDelayTHISFRAME;
        /// <summary>
        /// True when the next ActiveSongChanged event may start a song. The handler clears it and
        /// sets it again only once an event arrives more than 30 ms after the one that cleared it.
        /// </summary>
        private bool FirstHitSongChanged;
        // The handler of the last cycling system, taken off the static event when the next
        // system is made.
        private static EventHandler<EventArgs> CyclingHandler;

        //New For Xbox 360
        public GameTime m_GameTime;

        /// <summary>
        /// Set when Update sees the game lose control of MediaPlayer, so music restarts only after
        /// such a loss, not whenever the player happens to be stopped.
        /// </summary>
        private bool GameLostControl;

        private SoundEffect CreateWall, WallExpanding, SwitchDirection, PauseSound,
                            MenuEnter, MenuCycle, NextLevelOrRestart, LongWin,
                            BallBounce, WallDestroyed, ShortWon, LevelLost, LevelStart, StatClick, StatFinish, WallFinished;
       
        /// <summary>
        /// Music volume applied before each Play call. It is separate from the 0.6 effect master
        /// volume set in CreateSystem.
        /// </summary>
        private const float MUSICVOLUME = .24f;

        #region Start

        public CSoundSystem(ContentManager Content, bool CycleRandom, GameTime gameTime)
        {
            CreateSystem(Content, CycleRandom, gameTime);
        }

        public CSoundSystem(ContentManager Content, bool CycleRandom)
        {
            CreateSystem(Content, CycleRandom, null);
        }

        /// <summary>
        /// Shared by both constructors. With the two-argument constructor, m_GameTime stays null
        /// until the first Update call stores a frame's time.
        /// </summary>
        private void CreateSystem(ContentManager Content, bool CycleRandom, GameTime gameTime)
        {
            GameLostControl = false;
            // SoundEffect.MasterVolume is static, so this sets the level for every sound effect in
            // the game, not only this system's.
            SoundEffect.MasterVolume = .6f;
            m_GameTime = gameTime;
            // Stops any song still playing when this system is built, so music starts fresh under
            // the new settings.
            MediaPlayer.Stop();
            SoundChangeDelaySTART =  0;
            FirstHitSongChanged = true;
            
            this.m_Content = Content;
            m_OnDeckSongs = new List<Song>();
            m_OnDeckCounter = -1;
            m_CycleRandom = CycleRandom;
            // LoadEffects reads from m_Content, so it must run after the content manager is stored
            // above.
            LoadEffects();
            // The previous cycling system's handler is removed, so only the newest system reacts
            // to song changes.
            MediaPlayer.ActiveSongChanged -= CyclingHandler;
            // Only a cycling system subscribes. A non-cycling system leaves the event with no
            // handler after the removal above.
            if (m_CycleRandom == true)
            {
                
                GenerateSongList();
                CyclingHandler = new EventHandler<EventArgs>(MediaPlayer_ActiveSongChanged);
                MediaPlayer.ActiveSongChanged += CyclingHandler;
                // Lets XNA process its pending framework messages, including MediaPlayer state and
                // events, right away.
                Microsoft.Xna.Framework.FrameworkDispatcher.Update();
            }
        }

        /// <summary>
        /// Reacts to a burst of song-change events only once. The first event records the game time
        /// and, if the player has stopped, plays the next playlist entry. Later events are ignored
        /// until one arrives more than 30 ms after the first, which re-arms the flag without
        /// playing anything. For example, after a first event at 1000 ms, an event at 1020 ms is
        /// skipped and one at 1040 ms re-arms it.
        /// </summary>
        private void MediaPlayer_ActiveSongChanged(object sender, EventArgs e)
        {
            if (m_CycleRandom == true)
            {
                //Allows this in the case of the XBOX 360 to work 
                if (m_GameTime == null)
                {
                    SoundChangeDelaySTART = 0;
                }
                 //This is needed cause this fuction being called twice within 30ms from my test caused a crash
                if (FirstHitSongChanged)
               {
                   SoundChangeDelaySTART = (float)m_GameTime.TotalGameTime.TotalMilliseconds;
                    FirstHitSongChanged = false;
                    // A song is started only when the player is stopped, so a song that is already
                    // playing is not replaced.
                    if (MediaPlayer.State == MediaState.Stopped)
                    {
                        bool IPHONE = true;
                        m_OnDeckCounter++;
                        // Past the last entry, the list is rebuilt and reshuffled and playback
                        // restarts at index 0. With nine entries, a counter of 9 wraps to 0.
                        if (m_OnDeckCounter >= m_OnDeckSongs.Count)
                        {
                            if (IPHONE)
                            {
                                GenerateSongList();
                            }
                            m_OnDeckCounter = 0;
                        }
                        m_CurrentSong = m_OnDeckSongs[m_OnDeckCounter];

                        // Any exception from MediaPlayer is swallowed. m_CurrentSong stays set
                        // even if nothing plays.
                        try
                        {
                            MediaPlayer.Volume = MUSICVOLUME;
                            MediaPlayer.Play(m_CurrentSong);

                        }
                        catch { }
                    }
                }

                //If the next Song Changed occurs up to 30ms after the first one, then that is the new song
                else
                {
                    SoundChangeDelayTHISFRAME = (float)m_GameTime.TotalGameTime.TotalMilliseconds;
                    if (SoundChangeDelayTHISFRAME - SoundChangeDelaySTART > 30)
                    {
                        FirstHitSongChanged = true;
                    }
                }
            }
        }

        /// <summary>
        /// Builds the playlist by repeatedly drawing a random remaining song, removing it from the
        /// source list and appending it to a new one, so each of the eight songs appears once in
        /// random order. ballsNwalls08 is then appended as the ninth and last entry. It also resets
        /// m_OnDeckCounter to 0.
        /// </summary>
        public void GenerateSongList()
        {
            m_OnDeckCounter = 0;
            Random r = new Random();
            m_OnDeckSongs = new List<Song>();///1,2,3,4,5,6,7,9,
            m_OnDeckSongs.Add(m_Content.Load<Song>("Sounds/ballsNwalls01"));
            m_OnDeckSongs.Add(m_Content.Load<Song>("Sounds/ballsNwalls02"));
            m_OnDeckSongs.Add(m_Content.Load<Song>("Sounds/ballsNwalls03"));
            m_OnDeckSongs.Add(m_Content.Load<Song>("Sounds/ballsNwalls04"));
            m_OnDeckSongs.Add(m_Content.Load<Song>("Sounds/ballsNwalls05"));
            m_OnDeckSongs.Add(m_Content.Load<Song>("Sounds/ballsNwalls06"));
            m_OnDeckSongs.Add(m_Content.Load<Song>("Sounds/ballsNwalls07"));
            m_OnDeckSongs.Add(m_Content.Load<Song>("Sounds/ballsNwalls09"));
            int Count = m_OnDeckSongs.Count;
            List<Song> Shuffled = new List<Song>();
            for (int i = 0; i < Count; i++)
            {
                // The range shrinks as songs are removed: the first pick is from 8 songs, the
                // second from 7, and the last from 1.
                int RandomNum = r.Next(m_OnDeckSongs.Count);
                Song Next = m_OnDeckSongs[RandomNum];
                
                    m_OnDeckSongs.Remove(Next);
                    Shuffled.Add(Next);    
            }
            m_OnDeckSongs = Shuffled;
            m_OnDeckSongs.Add(m_Content.Load<Song>("Sounds/ballsNwalls08"));
        }

        /// <summary>
        /// Plays one song in a loop with IsRepeating set. Errors from the player are ignored, but
        /// m_CurrentSong is still updated.
        /// </summary>
        public  void SetSong(Song NewSong)
        {
            m_CurrentSong = NewSong;
            try
            {
                MediaPlayer.Volume = MUSICVOLUME;
                MediaPlayer.Play(m_CurrentSong);
                MediaPlayer.IsRepeating = true;
            }
            catch { }
        }

        #endregion Start

        #region Update

        /// <summary>
        /// Must run every frame. It tracks loss of MediaPlayer control, stores gameTime for the
        /// event handler's 30 ms check, and in cycling mode starts or advances the playlist.
        /// </summary>
        public  void Update(GameTime gameTime)
        {
            // While the game does not have control of the media player, music is stopped on each
            // call and the loss is remembered.
            if (!MediaPlayer.GameHasControl)
            {
                GameLostControl = true;
                MediaPlayer.Stop();
               
            }
            else if (MediaPlayer.State == MediaState.Stopped && MediaPlayer.GameHasControl && GameLostControl)
            {
                 GameLostControl = false;
                 MediaPlayer.Play(m_CurrentSong);
                 return;
            }
            m_GameTime = gameTime;
            bool IPHONE = true;
            if (m_CycleRandom == true)
            {
                //Startup and Options Menu Rotation Case

                if (m_CurrentSong == null)
                {
                    if (m_OnDeckSongs == null || m_OnDeckSongs.Count == 0)
                    {
                        GenerateSongList();
                    }
                    m_CurrentSong = m_OnDeckSongs[0];
                    try
                    {
                        MediaPlayer.Volume = MUSICVOLUME;
                        MediaPlayer.Play(m_CurrentSong);
                        MediaPlayer.IsRepeating = false;
                    }
                    catch { }
                    
                }
                
                //If song is done (Repeating) just skip to next song
                if (m_CurrentSong.PlayCount > 0 || (MediaPlayer.PlayPosition.TotalSeconds >= m_CurrentSong.Duration.TotalSeconds))
                {
                    m_OnDeckCounter++;
                    if (m_OnDeckCounter >= m_OnDeckSongs.Count)
                    {
                        if (IPHONE)
                        {
                            GenerateSongList();
                        }
                        m_OnDeckCounter = 0;
                    }
                    m_CurrentSong = m_OnDeckSongs[m_OnDeckCounter];
                    try
                    {
                        MediaPlayer.Volume = MUSICVOLUME;
                        MediaPlayer.Play(m_CurrentSong);

                    }
                    catch { }
                }
            }
        }
        #endregion

        #region Effects

        #region Wall Start Sound and Wall Ending Sound
        /// <summary>
        /// Loads each effect for this system. Several fields share an asset: NextLevelOrRestart,
        /// WallExpanding and BallBounce all load Sounds/Effects/Ball, and LevelStart and ShortWon
        /// both load ShortWin.
        /// </summary>
        public void LoadEffects()
        {
            NextLevelOrRestart = m_Content.Load<SoundEffect>("Sounds/Effects/Ball");
            
            WallExpanding = m_Content.Load<SoundEffect>("Sounds/Effects/Ball");
            
            LevelStart = m_Content.Load<SoundEffect>("Sounds/Effects/ShortWin");
            
            LongWin = m_Content.Load<SoundEffect>("Sounds/Effects/LongWin");
           
            ShortWon = m_Content.Load<SoundEffect>("Sounds/Effects/ShortWin");
            
            CreateWall = m_Content.Load<SoundEffect>("Sounds/Effects/Wall_Start");
            WallFinished = m_Content.Load<SoundEffect>("Sounds/Effects/WallDone1");
            SwitchDirection = m_Content.Load<SoundEffect>("Sounds/Effects/stat1");
            
            MenuEnter = m_Content.Load<SoundEffect>("Sounds/Effects/Select2");
            
            MenuCycle = m_Content.Load<SoundEffect>("Sounds/Effects/Select1");
            
            WallDestroyed = m_Content.Load<SoundEffect>("Sounds/Effects/WallDestroyed");
            
            LevelLost = m_Content.Load<SoundEffect>("Sounds/Effects/Lose");
            
            StatClick = m_Content.Load<SoundEffect>("Sounds/Effects/Stat_display");
            
            StatFinish = m_Content.Load<SoundEffect>("Sounds/Effects/Stat_Last");
            
            PauseSound = m_Content.Load<SoundEffect>("Sounds/Effects/Pause");
            BallBounce = m_Content.Load<SoundEffect>("Sounds/Effects/Ball");
            
        }
        
        /// <summary>
        /// Starts the wall-start effect and the expanding effect together, so the two overlap.
        /// </summary>
        public void PlayWallCreated()
        {
            CreateWall.Play();
            PlayStartWallExpanding();
        }

        private void PlayStartWallExpanding()
        {
            WallExpanding.Play();
        }

        public void PlayEndWallExpanding()
        {
            WallExpanding.Play();
        }
        

        public void PlayWallCreationDone()
        {
            // Play takes volume, pitch and pan: here half volume, normal pitch and centred.
            WallFinished.Play(.5f,0,0);
        }

        public void PlaySwitchDirectionClick()
        {
            SwitchDirection.Play(1,0,0);
        }

        public void PlayPause()
        {
            PauseSound.Play();
        }

        public void PlayMenuEnter()
        {
            MenuEnter.Play();
        }

        public void PlayNextLevelOrRestartSound()
        {
            //Same as menu enter not really needed, but fits well goes well with the pause screen
            PlayMenuEnter();
        }

        public void PlayLongWin()
        {
            LongWin.Play();
        }

        public void PlayMenuCycle()
        {
            MenuCycle.Play();
        }

        public void PlayBallBounce()
        {
            BallBounce.Play();
        }
        
        public void PlayWallDestroyed()
        {
            // Plays at 0.7 volume, with pitch and pan left neutral.
            WallDestroyed.Play(.7f,0,0);
        }

        public void PlayLevelWon()
        {
            ShortWon.Play();
        }

        public void PlayLevelLost()
        {
            LevelLost.Play();
        }

        public void PlayLevelStart()
        {
            // Full volume, with pitch raised by 0.33 on XNA's -1 to 1 scale, and centred.
            LevelStart.Play(1, .33f, 0);
        }

        public void PlayStatClick()
        {
            StatClick.Play();
        }

        public void PlayStatFinish()
        {
            StatFinish.Play();
        }
        #endregion
        #endregion
    }
}
