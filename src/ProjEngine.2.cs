using System.Diagnostics;

namespace LORDATIX.GeoFramework
{
	public enum eConversionResult
	{
		Failed,
		Success,
	}

	/// <summary>
	/// Values are taken from PJ_LOG, so each level can be cast straight to the native value.
	/// </summary>
	public enum ProjLogLevel
	{
		None = PJ_LOG.PJ_LOG_NONE,
		Error = PJ_LOG.PJ_LOG_ERROR,
		Debug = PJ_LOG.PJ_LOG_DEBUG,
		Trace = PJ_LOG.PJ_LOG_TRACE,
		Tell = PJ_LOG.PJ_LOG_TELL
	}
}
