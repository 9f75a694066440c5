/*
 * Plays sounds as separate instances and tracks each one under a fresh CSoundID until it is
 * released. PlaySound loads the effect through the resource manager, starts an instance and
 * returns its id; StopSound removes the entry and disposes the instance, and Update does the same
 * for instances that have reached Stopped. Init sets the process-wide master volume from an XML
 * file and needs the content folder from Globals.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml;
using Microsoft.Xna.Framework.Audio;
using Engine.Resource;

namespace Engine.Sound
{
    public class CSoundManager
    {
        public static readonly CSoundManager Instance = new CSoundManager();

        private Dictionary<CSoundID, SoundEffectInstance> m_Playing = new Dictionary<CSoundID, SoundEffectInstance>();

        /// <summary>
        /// configFile, relative to the content folder, holds the master volume from 0 to 1.
        /// </summary>
        public void Init(string configFile)
        {
            XmlDocument document = new XmlDocument();
            document.XmlResolver = null;
            document.Load(Engine.Globals.Globals.GetResourcePath(configFile));
            // The invariant culture makes "0.5" read as one half on any locale; a missing node or
            // a non-number throws.
            SoundEffect.MasterVolume = float.Parse(document.SelectSingleNode("/SoundManager/MasterVolume").InnerText, CultureInfo.InvariantCulture);
        }

        public CSoundID PlaySound(string name, bool loop)
        {
            SoundEffectInstance instance = CResourceManager.Instance.GetSound(name).CreateInstance();
            // A looped instance never reaches Stopped on its own, so Update never releases it;
            // only StopSound or StopAll do.
            instance.IsLooped = loop;
            instance.Play();

            // CSoundID has no members or equality override, so ids compare by reference and each
            // PlaySound gets a key no other call can match.
            CSoundID id = new CSoundID();
            m_Playing.Add(id, instance);
            return id;
        }

        /// <summary>
        /// False for an id that never played, and for a stopped or finished one.
        /// </summary>
        public bool IsPlaying(CSoundID id)
        {
            return id != null && m_Playing.TryGetValue(id, out SoundEffectInstance instance) && instance.State == SoundState.Playing;
        }

        public void StopSound(CSoundID id)
        {
            if (id != null && m_Playing.Remove(id, out SoundEffectInstance instance))
            {
                instance.Stop();
                instance.Dispose();
            }
        }

        public void StopAll()
        {
            // Copying the keys first lets StopSound remove entries during the loop.
            foreach (CSoundID id in m_Playing.Keys.ToList())
            {
                StopSound(id);
            }
        }

        /// <summary>
        /// Releases the sounds that have finished.
        /// </summary>
        public void Update(float fElapsedTime)
        {
            // Copied for the same reason; a paused instance is neither Playing nor Stopped, so it
            // is kept.
            foreach (KeyValuePair<CSoundID, SoundEffectInstance> sound in m_Playing.ToList())
            {
                if (sound.Value.State == SoundState.Stopped)
                {
                    StopSound(sound.Key);
                }
            }
        }

        public void Shutdown()
        {
            StopAll();
        }
    }
}
