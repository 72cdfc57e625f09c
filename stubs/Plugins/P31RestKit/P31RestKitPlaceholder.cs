// Stand-in for Prime31's P31RestKit namespace: nothing in it is used; one type makes the namespace exist.
namespace P31RestKit
{
	internal static class P31RestKitPlaceholder
	{
	}
}
