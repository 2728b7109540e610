/*
 * Declares a sealed, parameterless marker attribute in the System.Runtime.CompilerServices
 * namespace.
 */
using System;

namespace System.Runtime.CompilerServices
{
    public sealed class SuppressIldasmAttribute : Attribute
    {
        public SuppressIldasmAttribute() { }
    }
}
