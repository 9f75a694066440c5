using Engine.Input;
using Engine.Pattern;
using Engine.Resource;
using Engine.Rendering;

namespace GameJamA.Kirby
{
	/// <summary>
	/// Game whose screens are driven entirely by its state machine; the game keeps running until
	/// some state sets Quit.
	/// </summary>
	public class Kirby : BaseGame
	{
		#region Properties

		private bool m_bQuit;
		private CStateMachine<Kirby> m_StateMachine;
		internal SpriteEx m_Kirby;

		public CStateMachine<Kirby> StateMachine
		{
			get { return m_StateMachine; }
		}

		public bool Quit
		{
			get { return m_bQuit; }
			set { m_bQuit = value; }
		}

		#endregion

		public Kirby()
		{
			m_StateMachine = new CStateMachine<Kirby>(this);
		}
		/**
		 *	Hier werden alle Member initialisiert
		 *	@return false wenn ein schwerer Fehler aufgetreten ist
		 */
		public override bool Init()
		{
			// Entering the load state here means its setup runs before the first Update.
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
			m_StateMachine.Update(fElapsedTime);
			
			// Checked after the state update so a state that sets Quit this frame ends the game
			// now.
			if (m_bQuit)
				return false;

			return true;
		}
	}
}
