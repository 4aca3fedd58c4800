/*
 * Declares what a versioned target exposes: descriptor, version, short text, assembly-name format
 * and framework code. SDKInfo implements it.
 */
using System;
using	Microsoft.Win32;

namespace Syncfusion.Install.Utils
{
    public interface IInfoBase
    {
        string Descriptor { get ;}
        Version AsVersion();
        string ToShortString();
        string GetFullySpecifiedAssemblyNameFormat();
        int GetFrameworkVersionEncoding();
    }
}
