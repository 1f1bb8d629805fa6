/*
 * Callback type carrying an integer result and a byte buffer together.
 */
namespace ModbusRunner
{
	public delegate void GeneralHandler (int result, byte[] data);

}
