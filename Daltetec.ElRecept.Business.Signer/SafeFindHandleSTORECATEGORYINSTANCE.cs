/// <summary>
/// Holds one assembly-internal static flag, which defaults to false.
/// </summary>
public class SafeFindHandleSTORECATEGORYINSTANCE
{
	internal static bool isEnabled;
} // SafeFindHandleSTORECATEGORYINSTANCE
