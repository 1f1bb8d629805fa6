/*
 * Public callback type for a sent buffer and an int buffersize.
 */
namespace ModbusRunner
{
	public delegate void ReportSendData (byte[] buffer, int buffersize);
}
