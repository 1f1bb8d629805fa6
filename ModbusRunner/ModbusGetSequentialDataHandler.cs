/*
 * Public callback type taking one byte named selected as input.
 */
namespace ModbusRunner
{
    public delegate void ModbusGetSequentialDataHandler(byte selected);

}
