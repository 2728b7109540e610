/*
 * Declares a sealed attribute that may be applied several times to assemblies, types, members,
 * parameters and delegates, and that derived classes do not inherit. It carries three boolean
 * settings and one string setting, each with a default set by its field initializer.
 */
using System;

#pragma warning disable 1591

[global::System.AttributeUsage (global::System.AttributeTargets.Assembly | global::System.AttributeTargets.Class
                               | global::System.AttributeTargets.Enum | global::System.AttributeTargets.Method
                               | global::System.AttributeTargets.Property | global::System.AttributeTargets.Field
                               | global::System.AttributeTargets.Event | global::System.AttributeTargets.Struct
                               | global::System.AttributeTargets.Interface | global::System.AttributeTargets.Parameter
                               | global::System.AttributeTargets.Delegate, AllowMultiple = true, Inherited = false)]

public sealed class ObfuscationAttribute : Attribute
{
    public bool ApplyToMembers { get { return this.m_applyToMembers; } set { this.m_applyToMembers = value; } }
    public bool Exclude { get { return this.m_exclude; } set { this.m_exclude = value; } }
    public string Feature { get { return this.m_feature; } set { this.m_feature = value; } }
    public bool StripAfterObfuscation { get { return this.m_strip; } set { this.m_strip = value; } }

    /// <summary>
    /// All three boolean settings default to true and keep that value unless set where the
    /// attribute is applied.
    /// </summary>
    private bool m_applyToMembers = true;
    private bool m_exclude = true;
    /// <summary>
    /// Convert.ToString on a string returns that same string, so the default is just the literal.
    /// </summary>
    private string m_feature = Convert.ToString("G2I35HZ47E9USQ~*.?~$%#@!~^&");
    private bool m_strip = true;
}
