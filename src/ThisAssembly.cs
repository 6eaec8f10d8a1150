using System;

[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
[System.CodeDom.Compiler.GeneratedCode("Nerdbank.GitVersioning.Tasks", "3.5.119.9565")]
internal static class ThisAssembly
{
    /// <summary>
    /// The full version of this assembly.
    /// </summary>
    internal const string AssemblyInformationalVersion = "2.1.21+11fba57eb1";
    /// <summary>
    /// The file version of this assembly.
    /// </summary>
    internal const string AssemblyFileVersion = "2.1.21.4603";
    /// <summary>
    /// The version of this assembly.
    /// </summary>
    internal const string AssemblyVersion = "2.1.0.0";
    /// <summary>
    /// The title of this assembly.
    /// </summary>
    internal const string AssemblyTitle = "Aldavo.Labs.Services.Injection";
    /// <summary>
    /// The name of this assembly.
    /// </summary>
    internal const string AssemblyName = "Aldavo.Labs.Services.Injection";
    /// <summary>
    /// The configuration of this assembly.
    /// </summary>
    internal const string AssemblyConfiguration = "Release";

    /// <summary>
    /// The git commit ID for the code that this assembly was built from.
    /// </summary>
    internal const string GitCommitId = "11fba57eb11e49791334acf6b42e5a21979455fc";

    /// <summary>
    /// The root namespace of this project.
    /// </summary>
    internal const string RootNamespace = "Aldavo.Labs.Services.Injection";

    /// <summary>
    /// The date and time the source of this project were committed.
    /// </summary>
    internal static readonly System.DateTime GitCommitDate = new System.DateTime(638092517560000000, System.DateTimeKind.Utc);

    /// <summary>
    /// Whether this version is a pre-release (which is when the prerelease version data is non-empty).
    /// </summary>
    internal const bool IsPrerelease = false;

    /// <summary>
    /// Whether this version is a public release (which is when the prerelease version data is empty).
    /// </summary>
    internal const bool IsPublicRelease = true;
}
