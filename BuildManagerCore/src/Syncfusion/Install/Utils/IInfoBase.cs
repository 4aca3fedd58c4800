/*
 * Describes an item that reports a short string, a descriptor, a Version, an assembly-name format
 * and a framework-version code.
 */
using System;

namespace Syncfusion.Install.Utils
{
    public interface IInfoBase
    {
        String ToShortString();
        string Descriptor { get; }
        Version AsVersion();
        string GetFullySpecifiedAssemblyNameFormat();
        int GetFrameworkVersionEncoding();
    }
}
