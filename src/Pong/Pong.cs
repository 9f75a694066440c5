using Engine.Input;
using Engine.Pattern;
using Engine.Resource;
using Engine.Rendering;

namespace GameJamA.Pong
{
	public class Pong : BaseGame
	{

		#region Properties

		private bool m_bQuit;
		private CStateMachine<Pong> m_StateMachine;

		public CStateMachine<Pong> StateMachine
		{
			get { return m_StateMachine; }
		}

		public bool Quit
		{
			get { return m_bQuit; }
			set { m_bQuit = value; }
		}

		#endregion

		public CSprite m_FinalNote = new CSprite();
		public CSprite m_Player, m_Computer, m_Ball;

		public Pong()
		{
			m_StateMachine = new CStateMachine<Pong>(this);
		}
		/**
		 *	Hier werden alle Member initialisiert
		 *	@return false wenn ein schwerer Fehler aufgetreten ist
		 */
		public override bool Init()
		{
			// The note is registered once here on GUI layer 4 and stays there for the whole game.
			CRenderingManager.Instance.AddRenderable( m_FinalNote, CRenderingManager.ELAYERS.ELAYER_GUI_4 );
			m_FinalNote.Position = new Microsoft.Xna.Framework.Vector2( 100, 0 );


			// The note is placed before the load state starts, so every state sees it in position.
			m_StateMachine.ChangeState(CStateLoad.Instance);
			return true;
		}

		/**
		 *	Hier wird der Member deinitialisiert
		 *	@return false wenn ein schwerer Fehler aufgetreten ist
		 */
		public override bool Destroy()
		{
			return true;
		}

		public override bool Update(float fElapsedTime)
		{
			// Quit is read after the states update, so setting it ends the game that same frame.
			m_StateMachine.Update(fElapsedTime);
			
			if (m_bQuit)
				return false;

			return true;
		}
	}
}
