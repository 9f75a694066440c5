/*
 * Loads textures and sounds by name on first request and caches them, so later requests return the
 * same object. The name gets a .png or .wav extension and is resolved against the content folder
 * from Globals, which must be initialised first; Init must also run before any texture load, since
 * FromFile needs the device it fetches. Shutdown disposes everything cached and empties both
 * caches, so anything still holding one of them afterwards holds a disposed object.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;

namespace Engine.Resource
{
    /// <summary>
    /// Loads each texture (Content/name.png) and sound (Content/name.wav) once and keeps it.
    /// </summary>
    public class CResourceManager
    {
        public static readonly CResourceManager Instance = new CResourceManager();

        private GraphicsDevice m_GraphicsDevice;
        private Dictionary<string, Texture2D> m_Textures = new Dictionary<string, Texture2D>();
        private Dictionary<string, SoundEffect> m_Sounds = new Dictionary<string, SoundEffect>();

        public void Init()
        {
            // The graphics device is the one the content manager of Globals loads for.
            IGraphicsDeviceService service = (IGraphicsDeviceService)Engine.Globals.Globals.ContentManager.ServiceProvider.GetService(typeof(IGraphicsDeviceService));
            m_GraphicsDevice = service.GraphicsDevice;
        }

        public Texture2D GetTexture(string name)
        {
            // The cache key includes the extension, so "Asteroids/Ship" is stored as
            // "Asteroids/Ship.png".
            return Get(m_Textures, name + ".png", path => Texture2D.FromFile(m_GraphicsDevice, path));
        }

        public SoundEffect GetSound(string name)
        {
            return Get(m_Sounds, name + ".wav", SoundEffect.FromFile);
        }

        private static T Get<T>(Dictionary<string, T> loaded, string file, Func<string, T> load)
        {
            // If load throws, nothing is stored, and the next request for that file tries again.
            if (!loaded.TryGetValue(file, out T resource))
            {
                resource = load(Engine.Globals.Globals.GetResourcePath(file));
                loaded[file] = resource;
            }
            return resource;
        }

        public void Shutdown()
        {
            foreach (Texture2D texture in m_Textures.Values)
            {
                texture.Dispose();
            }
            foreach (SoundEffect sound in m_Sounds.Values)
            {
                sound.Dispose();
            }
            m_Textures.Clear();
            m_Sounds.Clear();
        }
    }
}
