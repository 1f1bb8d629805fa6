/*
 * Callback type for reporting an error message together with its sender.
 */
namespace ModbusRunner
{
	internal delegate void ErrorReporter (object sender, string error_message);
}
