// Stand-in for PlayMaker: the attributes that describe actions and their fields (the editor reads them; nothing does here).
using System;

namespace HutongGames.PlayMaker
{
    public enum ActionCategory { Physics, StateMachine, Vector3 }

    public enum UIHint { Variable }

    public class ActionCategoryAttribute : Attribute
    {
        public ActionCategoryAttribute(string category) { }

        public ActionCategoryAttribute(ActionCategory category) { }
    }

    public class TooltipAttribute : Attribute
    {
        public TooltipAttribute(string text) { }
    }

    public class RequiredFieldAttribute : Attribute { }

    public class UIHintAttribute : Attribute
    {
        public UIHintAttribute(UIHint hint) { }
    }

    public class CheckForComponentAttribute : Attribute
    {
        public CheckForComponentAttribute(Type type) { }
    }
}
