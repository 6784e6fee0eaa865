/*
 * Defines a two-state conversion outcome and PROJ logging levels, with ProjLogLevel mirroring
 * PJ_LOG value for value so the two cast directly.
 */
namespace LORDATIX.GeoFramework
{
	public enum eConversionResult
	{
		Failed,
		Success,
	}

	/// <summary>
	/// PROJ's PJ_LOG_LEVEL.
	/// </summary>
	public enum PJ_LOG
	{
		PJ_LOG_NONE = 0,
		PJ_LOG_ERROR = 1,
		PJ_LOG_DEBUG = 2,
		PJ_LOG_TRACE = 3,
		PJ_LOG_TELL = 4
	}

	public enum ProjLogLevel
	{
		None = PJ_LOG.PJ_LOG_NONE,
		Error = PJ_LOG.PJ_LOG_ERROR,
		Debug = PJ_LOG.PJ_LOG_DEBUG,
		Trace = PJ_LOG.PJ_LOG_TRACE,
		Tell = PJ_LOG.PJ_LOG_TELL
	}
}
