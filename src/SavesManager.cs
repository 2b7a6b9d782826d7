/*
 * Stores high scores in one text file, HighScores.sav, inside the "BallsNWalls" storage container.
 * GetDevice starts the asynchronous storage selector, and its callback fills m_Device; until then
 * every read and save returns early. The file holds a header made of ':' plus a session counter
 * padded with spaces, followed by records of the form ': counter;name;level;repeats;score;mode;'.
 * SaveHighScores rewrites the whole file, LoadHighScores parses it into HighScoreDataPack objects,
 * and GetLastSesionID reads only the header counter; each opens the container through the shared
 * result field and blocks on its wait handle.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Storage;
using Microsoft.Xna.Framework.GamerServices;
using System.IO;

namespace Balls
{
    public partial class SavesManager
    {
        #region Fields

        /// <summary>
        /// Overwritten by each container open in GetHighScoreData and SaveHighScores.
        /// </summary>
        public IAsyncResult result;
        public object stateobj;

        /// <summary>
        /// Null until the selector callback stores a connected device, and cleared again each time
        /// a new selection is started.
        /// </summary>
        public StorageDevice m_Device;

        #endregion
        #region Constructor
        public bool Reqest;
        /// <summary>
        /// Set to true when a device request cannot start because the Guide is already showing; the
        /// constructor starts it as false.
        /// </summary>
        public bool DeviceRequestedButNoGet;

        public SavesManager()
        {
            DeviceRequestedButNoGet = false;
        }
        #endregion
        #region Public Methods
        #region Connect Tg Device

        /// <summary>
        /// Starts the storage selector for the given player without waiting; the chosen device
        /// arrives later through the GetDevice(IAsyncResult) overload. If the Guide is visible, or
        /// throws GuideAlreadyVisibleException, DeviceRequestedButNoGet is raised instead. An
        /// IOException is swallowed and leaves whatever state was set before the throw.
        /// </summary>
        public void GetDevice(PlayerIndex index)
        {
            try
            {
                if (!Guide.IsVisible)
                {
                    Reqest = true;
                    // With the old device cleared, reads and saves return early until the callback
                    // supplies a new one.
                    m_Device = null;
                    stateobj = "GetDevice for Player One";
                    if (!Guide.IsVisible)
                    {
                        StorageDevice.BeginShowSelector(index, new System.AsyncCallback(GetDevice), stateobj);
                    }
                    else
                    {
                        DeviceRequestedButNoGet = true;
                    }
                }
                else
                {
                    DeviceRequestedButNoGet = true;
                }
            }
            catch (IOException)
            {
            }
            catch (GuideAlreadyVisibleException)
            {
                DeviceRequestedButNoGet = true;

            }
        }

        /// <summary>
        /// Selector callback: a null or disconnected choice leaves m_Device null, because
        /// GetDevice(PlayerIndex) cleared it before starting.
        /// </summary>
        private void GetDevice(IAsyncResult result)
        {
            StorageDevice device = StorageDevice.EndShowSelector(result);
            if (device != null && device.IsConnected)
            {
                m_Device = device;
            }
        }

        #endregion
        #region HighScores

        /// <summary>
        /// Reads the raw high score data from the storage device.
        /// </summary>
        private string GetHighScoreData()
        {
            if (m_Device == null)
            {
                return null;
            }

            if (!m_Device.IsConnected)
            {
                return null;
            }
            // Returns an empty string if the container cannot be opened, the file is missing or
            // privileges are lacking; LoadHighScores then returns null and GetLastSesionID returns
            // 0.
            string data = "";
            StorageContainer container = null;
            try
            {
                result = m_Device.BeginOpenContainer("BallsNWalls", null, null);
                // Blocks until the asynchronous container open completes, which turns the
                // Begin/End pair into a synchronous call.
                result.AsyncWaitHandle.WaitOne();

                try
                {
                    container = m_Device.EndOpenContainer(result);
                }
                catch (InvalidOperationException)
                {
                    return "";
                }
                result.AsyncWaitHandle.Close();
                
                string filename = "HighScores.sav";
                Stream stream = container.OpenFile(filename, FileMode.Open);
                byte[] StreamData = new byte[stream.Length];
                stream.Read(StreamData, 0, (int)stream.Length);
                char[] Chars = new char[stream.Length];

                int i = 0;
                for (i = 0; i < stream.Length; i++)
                {
                    // Each byte becomes one char, the reverse of the byte narrowing in
                    // SaveHighScores.
                    Chars[i] = (char)StreamData[i];
                }
                string Loaded = new string(Chars);
                stream.Close();
                data = Loaded;
                container.Dispose();
            }
            catch (IOException)
            {
                // A missing file throws here, so the open container is closed before the next
                // open.
                if (container != null)
                {
                    container.Dispose();
                }
            }
            catch (GamerPrivilegeException)
            {
            }

            return data;
        }
        /// <summary>
        /// Saves a high score to the storage device.
        /// </summary>
        public void SaveHighScores( Engine GameEngine, int SessionID, int Level, int TimesRepeated, int Score, int Mode,  int GamerIndex)
        {
            if (m_Device == null)
            {
                return;
            }

            if (!m_Device.IsConnected)
            {
                return;
            }

            try
            {
                if (m_Device != null)
                {
                    {
                        result = m_Device.BeginOpenContainer("BallsNWalls", null, null);
                        result.AsyncWaitHandle.WaitOne();
                        StorageContainer container = m_Device.EndOpenContainer(result);

                        result.AsyncWaitHandle.Close();
                  

                        string filename = "HighScores.sav";
                        string Data = "";
                        Stream stream;

                        try
                        {
                            // If opening the old file throws an IOException, Data stays empty and
                            // the save below writes a new file with session counter 1.
                            stream = container.OpenFile(filename, FileMode.Open);
                            if (container.FileExists(filename))
                            {
                                byte[] OldData = new byte[stream.Length];
                                stream.Read(OldData, 0, (int)stream.Length);
                                char[] OldDataChars = new char[stream.Length];
                                for (int i = 0; i < stream.Length; i++)
                                {
                                    OldDataChars[i] = (char)OldData[i];
                                }

                                Data = new string(OldDataChars);
                            }
                            stream.Close();
                        }
                        catch (IOException)
                        {
                        }

                        // Save the new Data
                        stream = container.OpenFile(filename, FileMode.Create);
                        
                        int CurentSessionInlist = 1;

                        if (Data.Length != 0)
                        {
                            // Characters 1 to 4 of the header hold the counter, and
                            // Convert.ToDecimal accepts its trailing spaces, so '3   ' gives 3. If
                            // parsing fails, the counter stays 1. Data keeps everything from
                            // character 5 on.
                            string StringCurentSessionInlist = Data.Substring(1, 4);
                            Data = Data.Substring(5, Data.Length - 5);

                            try
                            {
                                CurentSessionInlist = (int)Convert.ToDecimal(StringCurentSessionInlist);
                            }
                            catch (SystemException)
                            {
                            }


                            // A save in the same session replaces that session's last record: the
                            // piece after the final ':' is blanked and the rest is rejoined, so '
                            // : 1;PC;3;0;1200;0;' becomes '          ::' and the new record is
                            // appended after it. A different session keeps every old record and
                            // bumps the file's counter, so the SessionID argument only decides
                            // which branch runs.
                            if (CurentSessionInlist == SessionID)
                            {
                                // A hundred identical ':' entries split the same way as a single
                                // ':'.
                                string[] Separators = new string[100];
                                for (int i = 0; i < 100; i++)
                                {
                                    Separators[i] = ":";
                                }

                                string[] Pieces = Data.Split(Separators, StringSplitOptions.None);
                            
                                Pieces[Pieces.Length - 1] = "";

                                Data = "";
                                for (int i = 0; i < Pieces.Length; i++)
                                {
                                    Data += Pieces[i] + ":";
                                }
                            }
                            else
                            {
                                CurentSessionInlist++;
                            }
                        }

                        // The 13 spaces pad the header; with a one-digit counter, reading
                        // characters 1 to 4 later sees the digit and three spaces.
                        Data = ":" + CurentSessionInlist.ToString() + "             " + Data;


                        string Name = "";
                        Microsoft.Xna.Framework.PlayerIndex Index = Microsoft.Xna.Framework.PlayerIndex.One;
                        // Values 1 to 4 pick the matching PlayerIndex; any other value keeps
                        // PlayerIndex.One.
                        if (GamerIndex == 1)
                        {
                            Index = Microsoft.Xna.Framework.PlayerIndex.One;
                        }
                        if (GamerIndex == 2)
                        {
                            Index = Microsoft.Xna.Framework.PlayerIndex.Two;
                        }
                        if (GamerIndex == 3)
                        {
                            Index = Microsoft.Xna.Framework.PlayerIndex.Three;
                        }
                        if (GamerIndex == 4)
                        {
                            Index = Microsoft.Xna.Framework.PlayerIndex.Four;
                        }
                        SignedInGamer Gamer = null;
                        for (int i = 0; i < Microsoft.Xna.Framework.GamerServices.Gamer.SignedInGamers.Count; i++)
                        {
                            if (Microsoft.Xna.Framework.GamerServices.Gamer.SignedInGamers[i].PlayerIndex == Index)
                            {
                                Gamer = Microsoft.Xna.Framework.GamerServices.Gamer.SignedInGamers[i];
                            }
                        }
                        // With no signed-in gamer at that index, the record is stored under the
                        // name 'PC'.
                        if (Gamer != null)
                        {
                            Name = Gamer.Gamertag;
                        }
                        else if (Gamer == null)
                        {
                            Name = "PC";
                        }

                        // A first save by 'PC' at level 3 with 1200 points in mode 0 writes ':1'
                        // plus 13 spaces, then ': 1;PC;3;0;1200;0;'.
                        string final = Data + ": " + CurentSessionInlist + ";" + Name + ";" + Level + ";" + TimesRepeated + ";" + Score + ";" + Mode + ";";

                        char[] Chars = final.ToCharArray();
                        byte[] bytes = new byte[Chars.Length];

                        for (int i = 0; i < Chars.Length; i++)
                        {
                            // Each char is cast to one byte, so only characters in the 0 to 255
                            // range read back unchanged.
                            bytes[i] = (byte)Chars[i];
                        }


                        stream.Write(bytes, 0, bytes.Length);
                        stream.Close();
                        container.Dispose();

                        // Reached only after the new file is closed and its container disposed.
                        ShaveOffNonTopTen(GameEngine);
                    }
                }
            }
            catch (IOException)
            {
            }
            catch (GamerPrivilegeException)
            {
            }
        }
        /// <summary>
        /// Loads the high scores.
        /// </summary>
        public HighScoreDataPack[] LoadHighScores()
        {           
            if (m_Device == null)
            {
                return null;
            }

            if (!m_Device.IsConnected)
            {
                return null;
            }
            string Data = GetHighScoreData();

             string[] Separators = new string[100];
             for (int i = 0; i < 100; i++)
             {
                 Separators[i] = ":";
             }
             
             // Splitting on ':' with empty entries removed gives the header piece first, then one
             // piece per record; the '::' left by a replaced record yields nothing.
             string[] Pieces = Data.Split(Separators, StringSplitOptions.RemoveEmptyEntries);
             List<string> Strings = new List<string>();


             for (int i = 0; i < Pieces.Length; i++)
             {
                 Strings.Add(Pieces[i]);
             }
             List<int> IndexsToRemove = new List<int>();
             // Pieces made only of spaces, such as the padding left before a replaced record, are
             // collected here and dropped below.
             for (int i = 0; i < Strings.Count; i++)
             {
                 bool AllSpace = true;
                 for (int j = 0; j < Strings[i].Length; j++)
                 {
                     string CurrentChar = Strings[i].Substring(j, 1);
                     if (!CurrentChar.Equals(" "))
                     {
                         AllSpace = false;
                     }
                     
                 }
                 if (AllSpace)
                 {
                     IndexsToRemove.Add(i);
                 }
             }

             Pieces = new string[Pieces.Length - IndexsToRemove.Count];
             int HighScoreStringLoaded = -1;
             bool ShouldSkip = false;
             for (int i = 0; i < Strings.Count; i++)
             {
                 for (int j = 0; j < IndexsToRemove.Count; j++)
                 {
                     if (IndexsToRemove[j] == i)
                     {
                         ShouldSkip = true;
                         break;
                     }
                 }
                 if (ShouldSkip)
                 {
                     ShouldSkip = false;
                 }
                 else
                 {
                     Pieces[++HighScoreStringLoaded] = Strings[i];
                 }
                 
             }

             // A missing or empty file gives null rather than an empty array; a file holding only
             // a header gives an array of length 0.
             if (Pieces.Length == 0)
             {
                 return null;
             }

               // Index 0 holds the header session number, so records start at Pieces[1].
               HighScoreDataPack[] HighScores = new HighScoreDataPack[(Pieces.Length) - 1];

               for (int i = 0; i < HighScores.Length; i++)
               {
                   // dont use 1 its the start 

                   string Name = "";
                   int  Level = 0;
                   int TimeRepeate = 0;
                   int Score = 0;
                   bool IsIsolation = false;
                   int SessionID = 0;

                   Separators = new string[100];
                   for (int j = 0; j < 100; j++)
                   {
                       Separators[j] = ";";
                   }

                   
                   // Splitting ' 1;PC;3;0;1200;0;' on ';' yields six fields, and Convert.ToDecimal
                   // skips the leading space of ' 1'. A record with fewer fields or a non-numeric
                   // one throws out of this method, since nothing here catches it.
                   string[] Results = Pieces[(i+1)].Split(Separators, StringSplitOptions.RemoveEmptyEntries);


                   SessionID = (int)Convert.ToDecimal(Results[0]);
                   Name = Results[1];
                   Level = (int)Convert.ToDecimal(Results[2]);
                   TimeRepeate = (int)Convert.ToDecimal(Results[3]);
                   Score = (int)Convert.ToDecimal(Results[4]);
                   int GameType = (int)Convert.ToDecimal(Results[5]);
                   
                   // A mode of 0 maps to IsIsolation false; any other value maps to true.
                   if (GameType == 0)
                   {
                       IsIsolation = false;
                   }
                   else
                   {
                       IsIsolation = true;
                   }
                    // The constructor takes score before repeats, the reverse of the file's field
                    // order.
                    HighScores[i] = new HighScoreDataPack(Name, Level, Score, TimeRepeate, IsIsolation, SessionID);
               }

               return HighScores;

        }

        public int GetLastSesionID()
        {
            if (m_Device == null)
            {
                return 0;
            }

            if (!m_Device.IsConnected)
            {
                return 0;
            }

            string Data = GetHighScoreData();

            if (Data.Length == 0)
            {
                return 0;
            }

            // Reads the same four header characters as SaveHighScores; an unparsable counter
            // returns 0.
            string StringCurentSessionInlist = Data.Substring(1, 4);
            Data = Data.Substring(5, Data.Length - 5);

            int Intconvereted = 0;
            try
            {
                Intconvereted = (int)Convert.ToDecimal(StringCurentSessionInlist);
            }
            catch (SystemException)
            {
            }

            return Intconvereted;
        }
        #endregion
        #endregion
    }
}
