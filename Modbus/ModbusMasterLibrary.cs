/*
 * Declares only public delegate types in the Modbus namespace, with no state, methods or required
 * call order. Their signatures differ in parameter shape: byte arrays with lengths, int or float
 * results, byte fields, or no parameters at all.
 */
namespace Modbus
{
    /// <summary>
    /// The length is a separate argument, so the signature alone does not tie data_len to
    /// data.Length; what the bool return means is left to the implementing method.
    /// </summary>
    public delegate bool DataSender(int data_len, byte[] data);
    public delegate void GeneralHandler(int result, byte[] data);
    public delegate void ModbusGetIntResponseHandler(int result, int pk);
    public delegate void ModbusGetSingleResponseHandler(int result, float pk);
    public delegate void ModbusGetSequentialDataResponseHandler(float pk, float pb);
    public delegate void ModbusGetOnlineResponseHandler(float val1, float val2, float val3);
    public delegate void ModbusGetpHCalResponseHandler(float p1, float p2, float p3, float p4, float p5, float p6);
    public delegate void ModbusGetSequentialCondResponseHandler(float temperature, float dissolveoxygen, byte error);
    /// <summary>
    /// Four separate byte parameters, so each value is limited to 0 through 255.
    /// </summary>
    public delegate void ModbusGetRevisionResponseHandler(byte hwmaj, byte hwmin, byte swmaj, byte swmin);
    public delegate void ModbusGetIDSNResponseHandler(byte id, byte[] sn);
    public delegate void ModbusSetPressureResponseHandler();
    public delegate void ModbusGetPressureHandler();
    public delegate void ModbusGetPressureResponseHandler(float pressure);
    public delegate void ModbusGetTemperatureHandler();
    public delegate void ModbusGetTemperatureResponseHandler(float temperature);
    public delegate void ModbusGetDissolveOxygenResponseHandler(float dissolveoxygen);
    public delegate void ModbusSetActiveHandler(byte selected, float pressure);
    public delegate void ModbusGetSequentialDataHandler(byte selected);
    public delegate void ModbusSetActiveResponseHandler();
    public delegate void RawDataHandler(byte[] rawdata);
    public delegate void ErrorHandler(string message);
    public delegate void DataHandler(byte[] data);
    public delegate void ModbusGetDissolveOxygeneHandler(byte selected);
    public delegate void ModbusGetRevisionHandler();
    public delegate void ModbusGetIDSNHandler();
    public delegate void ModbusSetPressureHandler(float pressure);
    /// <summary>
    /// ReportReadData and ReportSendData share one signature but are distinct delegate types, so an
    /// instance of one cannot be assigned to a variable of the other without wrapping it.
    /// </summary>
    public delegate void ReportReadData(byte[] buffer, int buffersize);
    public delegate void ReportSendData(byte[] buffer, int buffersize);
    public delegate void OutTimeHandler();
}
