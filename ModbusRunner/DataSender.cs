/*
 * Callback type taking a length and byte buffer, returning a bool.
 */
namespace ModbusRunner
{
	public delegate bool DataSender (int data_len, byte[] data);
}
