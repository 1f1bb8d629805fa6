/*
 * Callback type reporting success as a bool; sessions pass true or false.
 */
namespace ModbusRunner
{
    delegate void ResultHandler(bool isok);
}
