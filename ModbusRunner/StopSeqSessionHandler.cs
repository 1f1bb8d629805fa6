/*
 * Parameterless callback type used by start, stop and power sessions.
 */
namespace ModbusRunner
{
    delegate void StopSeqSessionHandler();
}
