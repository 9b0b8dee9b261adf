/// <summary>
/// CRC-16 (MODBUS: 多项式 0xA001 反射, 初值 0xFFFF)
/// </summary>
public class CRC16
{
    public static int GetCRC16(byte[] data)
    {
        int crc = 0xFFFF;
        foreach (byte b in data)
        {
            crc ^= b;
            for (int i = 0; i < 8; i++)
            {
                crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xA001 : crc >> 1;
            }
        }
        return crc;
    }
}
