/*
 * Callback type for received bytes, given with a sender and length.
 */
namespace ModbusRunner
{
	internal delegate void DataReader (object sender, byte[] data, int data_len);
}
