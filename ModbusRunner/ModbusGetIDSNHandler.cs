/*
 * Public parameterless callback type named for an IDSN request.
 */
namespace ModbusRunner
{
    public delegate void ModbusGetIDSNHandler();
}
