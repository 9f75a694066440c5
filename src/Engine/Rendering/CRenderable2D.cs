using Microsoft.Xna.Framework;

namespace Engine.Rendering
{
    /// <summary>
    /// Something the rendering manager draws: a position, the anchor drawn at that position, a
    /// rotation, a scale and a depth (within a layer, a smaller depth is in front).
    /// </summary>
    public abstract class CRenderable2D
    {
        protected Vector2 m_vPosition;
        protected Vector2 m_vAnchorPosition;
        protected Vector2 m_vScale = Vector2.One;
        protected float m_fRotation;
        protected float m_fDepth;
        protected bool m_bVisible = true;

        public Vector2 Position
        {
            get { return m_vPosition; }
            set { m_vPosition = value; }
        }

        public Vector2 AnchorPosition
        {
            get { return m_vAnchorPosition; }
            set { m_vAnchorPosition = value; }
        }

        public Vector2 Scale
        {
            get { return m_vScale; }
            set { m_vScale = value; }
        }

        public float Rotation
        {
            get { return m_fRotation; }
            set { m_fRotation = value; }
        }

        public float Depth
        {
            get { return m_fDepth; }
            set { m_fDepth = value; }
        }

        public bool Visible
        {
            get { return m_bVisible; }
            set { m_bVisible = value; }
        }

        /// <summary>
        /// Renderables have no parent here, so the absolute position is the position.
        /// </summary>
        public Vector2 AbsolutePosition
        {
            get { return m_vPosition; }
        }

        public abstract string InstanceTypeName();

        public abstract void DrawSelf(CRenderInfo renderInfo);

        public virtual void DrawSelfWithParent(CRenderInfo renderInfo)
        {
            DrawSelf(renderInfo);
        }
    }
}
