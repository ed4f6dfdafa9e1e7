/// <summary>
/// Holds the platform native library name as a compile-time string constant.
/// </summary>
internal struct QCARMacros
{
	public const string PLATFORM_DLL = "QCARWrapper";
}
