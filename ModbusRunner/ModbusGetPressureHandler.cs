/*
 * Public parameterless callback type named for a pressure request.
 */
namespace ModbusRunner
{
    public delegate void ModbusGetPressureHandler();
}
