// Stand-in for PlayMaker: the attributes that describe actions and their fields.
using System;

namespace HutongGames.PlayMaker
{
    public enum ActionCategory { Physics, StateMachine, Vector3 }

    public enum UIHint { Variable }

    public class ActionCategoryAttribute : Attribute
    {
        public ActionCategoryAttribute(string category) { Category = category; }

        public ActionCategoryAttribute(ActionCategory category) : this(category.ToString()) { }

        public string Category { get; }
    }

    public class TooltipAttribute : Attribute
    {
        public TooltipAttribute(string text) { Text = text; }

        public string Text { get; }
    }

    public class RequiredFieldAttribute : Attribute { }

    public class UIHintAttribute : Attribute
    {
        public UIHintAttribute(UIHint hint) { Hint = hint; }

        public UIHint Hint { get; }
    }

    public class CheckForComponentAttribute : Attribute
    {
        public CheckForComponentAttribute(Type type) { Type = type; }

        public Type Type { get; }
    }
}
