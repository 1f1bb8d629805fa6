/*
 * Internal callback type reporting a message given as one string.
 */
namespace ModbusRunner
{
	internal delegate void RawDataReport (string message);
}
