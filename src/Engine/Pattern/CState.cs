namespace Engine.Pattern
{
    /// <summary>
    /// One state of a CStateMachine; each step gets the machine's owner.
    /// </summary>
    public abstract class CState<T>
    {
        public virtual void Enter(T owner)
        {
        }

        public virtual void Execute(T owner, float fElapsedTime)
        {
        }

        public virtual void Exit(T owner)
        {
        }
    }
}
