// Stand-in for the MMC 3.0 SDK, which no package serves: src/AdExt.cs only names
// the namespace and calls none of its members, so it holds none.
namespace Microsoft.ManagementConsole
{
}
