/*
 * Chooses a slide direction from where the old and new content sit in a list: moving to a later
 * index gives the forward transition, otherwise the backward one.
 */
using Client.Common.Transition;
using System.Collections;

namespace Client.Modules.Components.Views
{
    /// <summary>
    /// 左右滑
    /// </summary>
    public class ListTransitionSelector : TransitionSelector
    {
        private Transition _forward;
        private Transition _backward;
        private IList _list;

        public ListTransitionSelector(Transition forward, Transition backward, IList list)
        {
            _forward = forward;
            _backward = backward;
            _list = list;
        }

        public override Transition SelectTransition(object oldContent, object newContent)
        {
            int oldIndex = this._list.IndexOf(oldContent);
            int newIndex = this._list.IndexOf(newContent);

            // IndexOf gives -1 when an item is absent. For example, old 2 and new 0 go backward,
            // equal indexes go backward, and old -1 with new 1 goes forward.
            if (newIndex <= oldIndex)
            {
                return _backward;
            }

            return _forward;
        }
    }
}
