/*
 * Public parameterless callback type named for a revision request.
 */
namespace ModbusRunner
{
    public delegate void ModbusGetRevisionHandler();
}
