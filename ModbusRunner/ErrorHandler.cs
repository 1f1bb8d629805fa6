/*
 * Callback type that receives an error message as one string.
 */
namespace ModbusRunner
{
	public delegate void ErrorHandler (string message);
}
