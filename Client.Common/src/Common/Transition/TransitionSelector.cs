namespace Client.Common.Transition
{
    /// <summary>
    /// Picks the transition a TransitionPresenter plays when its content changes.
    /// </summary>
    public abstract class TransitionSelector
    {
        public abstract Transition SelectTransition(object oldContent, object newContent);
    }
}
