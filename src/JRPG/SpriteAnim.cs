/*
 * Steps a sprite through numbered textures over a fixed total time, naming each frame as the base
 * name plus a two-digit index.
 */
using Engine.Rendering;

namespace GameJamA.JRPG
{
    class SpriteAnim
    {
        CSprite m_sprite;
        string m_animName;
        int m_currentFrame;
        float m_elapsedTime;
        float m_goalTime;
        float m_timePerFrame;
        int m_numFrames;
        public SpriteAnim(CSprite spr, string animName, int numFrames, float totalTime)
        {
            m_animName = animName;
            m_sprite = spr;
            m_numFrames = numFrames;
            m_timePerFrame = totalTime / numFrames;
            m_goalTime = totalTime;
        }
        
        public void Update (float delTime)
        {
            m_elapsedTime += delTime;

            // The frame is clamped to the last one. With 4 frames over 1.0, an elapsed time of 0.6
            // gives frame 2.
            int currentFrame = (int)(m_elapsedTime / m_timePerFrame);
            if (currentFrame >= m_numFrames)
            {
                currentFrame = m_numFrames - 1;
            }

            string newAnim = m_animName;
            // Frame 3 loads name03 and frame 12 loads name12.
            if (currentFrame < 10)
            {
                newAnim += "0";
            }
            newAnim += currentFrame.ToString();
            m_sprite.SetTexture(newAnim);
        }
        public bool IsDone()
        {
            return m_elapsedTime >= m_goalTime;
        }
        public void Reset()
        {
            // Only time is cleared; the texture changes on the next Update.
            m_elapsedTime = 0;
        }
    }
}
