// Stand-in for Android.Runtime.GeneratedEnumAttribute (Mono.Android): marks parameters whose
// Java int constants were bound as an enum.
using System;

namespace Android.Runtime
{
    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue)]
    public sealed class GeneratedEnumAttribute : Attribute
    {
    }
}
