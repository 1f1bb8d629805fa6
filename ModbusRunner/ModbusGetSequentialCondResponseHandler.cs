/*
 * Public callback type delivering temperature, dissolveoxygen and a byte error.
 */
namespace ModbusRunner
{
    public delegate void ModbusGetSequentialCondResponseHandler(float temperature,float dissolveoxygen,byte error);
}
