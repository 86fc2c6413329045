/*
 * Defines an attribute that takes one string argument and keeps nothing.
 */
using System;

namespace Metadata {
    internal class AssemblyInfoAttribute : Attribute
    {
        public AssemblyInfoAttribute(string str)
        {
        }
    }
}
