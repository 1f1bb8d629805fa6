/*
 * Public callback type taking one byte; sessions use it for stt.
 */
namespace ModbusRunner
{
    public delegate void ModbusGetDissolveOxygeneHandler(byte selected);
}
