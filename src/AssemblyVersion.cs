/*
 * Joins the major, minor and revision constants with dots into the assembly version, here 3.3.14.
 */
[assembly: System.Reflection.AssemblyVersion(AssemblyVersion.MAJOR_VERSION + "." + AssemblyVersion.MINOR_VERSION + "." + AssemblyVersion.REVISION_VERSION)]

internal static class AssemblyVersion  {
  public const string MAJOR_VERSION = "3";
  public const string MINOR_VERSION = "3";
  public const string REVISION_VERSION = "14";
  public const string RELEASE_TYPE = "";
}
