/*
 * Public callback type for a read buffer and an int buffersize.
 */
namespace ModbusRunner
{
	public delegate void ReportReadData (byte[] buffer, int buffersize);
}
