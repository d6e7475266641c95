// Stand-ins for Unity's inspector attributes. SerializeField may stand on a method (ValueCustom).
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Method | AttributeTargets.Property)]
    public class SerializeField : Attribute { }

    public class HideInInspector : Attribute { }

    public class CreateAssetMenu : Attribute { }

    public class RequireComponent : Attribute
    {
        public RequireComponent(Type type) { }
    }
}
