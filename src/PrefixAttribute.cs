using System;
using UnityEngine;

/// <summary>
/// The prefix attribute adds a label in front of a value field.
/// </summary>
[AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = false)]
public class PrefixAttribute : PropertyAttribute
{
    /// <summary>
    /// Read by a property drawer that shows prefix before the field; tooltip may be null.
    /// </summary>
    public readonly string tooltip;
    public readonly string prefix;

    public PrefixAttribute(string prefix, string tooltip = null)
    {
        this.prefix = prefix;
        this.tooltip = tooltip;
    }
}
