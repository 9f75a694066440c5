using System;
using System.IO;
using System.Xml;
using Microsoft.Xna.Framework.Content;

namespace Engine.Globals
{
    /// <summary>
    /// What every subsystem shares: the content manager, the content folder and the window's size.
    /// </summary>
    public static class Globals
    {
        private static string m_strContentFolder;

        public static ContentManager ContentManager { get; set; }
        public static int Width { get; private set; }
        public static int Height { get; private set; }

        /// <summary>
        /// configFile is relative to the program's folder; its ContentFolder names the folder that
        /// GetResourcePath resolves against.
        /// </summary>
        public static void Init(string configFile, int width, int height)
        {
            Width = width;
            Height = height;

            XmlDocument document = new XmlDocument();
            document.XmlResolver = null;
            document.Load(Path.Combine(AppContext.BaseDirectory, configFile));
            m_strContentFolder = Path.Combine(AppContext.BaseDirectory, document.SelectSingleNode("/Config/ContentFolder").InnerText);
        }

        public static string GetResourcePath(string relative)
        {
            return Path.Combine(m_strContentFolder, relative);
        }

        public static void Clear()
        {
            ContentManager = null;
            m_strContentFolder = null;
        }
    }
}
