/*
 * Public callback type with two float values and an integer result.
 */
namespace ModbusRunner
{
    public delegate void ModbusGetDOCALResponseHandler(float p1, float p2,int result);
}
