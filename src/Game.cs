using System;
using System.Collections.Generic;
using System.Xml;
using Engine.Rendering;
using Engine.Sound;

namespace GameJamA
{
    /// <summary>
    /// Plays the mini-games that the game config lists, one after another; Update returns false
    /// after the last one.
    /// </summary>
    public class Game : BaseGame
    {
        private static Game s_Instance;

        private List<string> m_Names = new List<string>();
        private int m_iCurrent;
        private BaseGame m_CurrentGame;

        /// <summary>
        /// The game of the last loaded document; null when it lists no game.
        /// </summary>
        public static Game Instance
        {
            get { return s_Instance; }
        }

        /// <summary>
        /// Reads the games of a document such as &lt;GameConfig&gt;&lt;Game Name="Pong" /&gt;...,
        /// in order; each Name is the class GameJamA.Name.Name.
        /// </summary>
        public static void Load(XmlDocument document)
        {
            Game game = new Game();
            foreach (XmlElement element in document.SelectNodes("/GameConfig/Game"))
            {
                game.m_Names.Add(element.GetAttribute("Name"));
            }
            s_Instance = game.m_Names.Count > 0 ? game : null;
        }

        public override bool Init()
        {
            m_iCurrent = 0;
            return StartCurrent();
        }

        private bool StartCurrent()
        {
            string name = m_Names[m_iCurrent];
            m_CurrentGame = (BaseGame)Activator.CreateInstance(Type.GetType("GameJamA." + name + "." + name, true));
            return m_CurrentGame.Init();
        }

        public override bool Destroy()
        {
            if (m_CurrentGame != null)
            {
                m_CurrentGame.Destroy();
                m_CurrentGame = null;
            }
            return true;
        }

        public override bool Update(float fElapsedTime)
        {
            // After the last game there is nothing left to update.
            if (m_CurrentGame == null)
            {
                return false;
            }
            if (m_CurrentGame.Update(fElapsedTime))
            {
                return true;
            }

            // The finished game leaves nothing behind for the next one.
            Destroy();
            CRenderingManager.Instance.Clear();
            CSoundManager.Instance.StopAll();

            if (++m_iCurrent == m_Names.Count)
            {
                return false;
            }
            StartCurrent();
            return true;
        }
    }
}
