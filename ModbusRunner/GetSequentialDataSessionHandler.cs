/*
 * Two callback types for temperature and data, the second adding result.
 */
namespace ModbusRunner
{
    delegate void GetSequentialDataSessionHandler(float temperature, float data);
    delegate void GetSequentialDataSessionHandler1(float temperature, float data,int result);
}
