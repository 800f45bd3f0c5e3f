/*
 * Polls a Modbus TCP slave and decodes its holding registers into public fields that other scripts
 * read through the static instance. Start builds the connection, and each Update while connected
 * requests 22 registers from address 0 on slave 1. The response callback copies the reply and
 * hands it to Form_Display. Form_Display sets switch flags and selectors from bits, reads
 * big-endian floats, and then broadcasts the three pump speeds. A single register can be written
 * through eRR_onOrOff, which sends only when the requested state changes.
 */
using System;
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ReceiveInfo : MonoBehaviour
{
    /// <summary>
    /// Holds the payload of the most recent response; each callback replaces it.
    /// </summary>
    byte[] data = null;

    /// <summary>
    /// 开关（左前位置）
    /// </summary>
    public int kaiguanqianhou = 1;

    /// <summary>
    /// Set in Awake, so the most recently awakened ReceiveInfo is the one other code reaches.
    /// </summary>
    public static ReceiveInfo instance;

    /// <summary>
    /// 左侧开关按键
    /// false：弹起三位置
    /// true按下
    /// </summary>
    public bool bengkaiguan = false,
                qilaba = false,
                jinjitingche = false,
                zhuchezhidong = false,
                dianjixuanze = false,
                nijiangbeng1 = false,
                nijiangbeng2 = false,
                nijiangbeng3 = false,
                fangpenqi = false;

    /// <summary>
    /// Holds boxed copies of the fields taken in Awake, in the order they were added: index 9 is
    /// diaohuan and index 12 is dingquzhuanzhou, which is why Form_Display writes those two
    /// indexes.
    /// </summary>
    private ArrayList _arrayList = new ArrayList();
    public int diaohuan = 1;
    /// <summary>
    /// Form_Display sets this to 0.2, 0.7 or 0.4 from two bits of the reply.
    /// </summary>
    public float dangweixuanze = 0.2f;
    public int dingqujinkou = 0;
    public int dingquzhuanzhou = 0;
    public int dingquzhuansu = 0;
    public double youmen = 0;
    public double youmenAndDir = 0;
    public double pumpSpeed1 = 0;
    public double pumpSpeed2 = 0;
    public double pumpSpeed3 = 0;
    public double pumpDesity = 0;
    public double brake = 0;
    public double pumpshishui = 0;
    public double pumpniandu = 0;

    public double dingquzhuansu_double = 0;

    public Text button;


    /// <summary>
    /// Stays true until the first reply has been decoded.
    /// </summary>
    bool isFirst = true;

    /// <summary>
    /// 司钻台Modbus地址
    /// </summary>
    public string ip = "127.0.0.1";
    public int port = 502;
    /// <summary>
    /// ConnectTCP replaces this with a new master each time it runs.
    /// </summary>
    ModbusTcp.Master MBmaster;

    private void Awake()
    {
        instance = this;
        _arrayList.Add(bengkaiguan);
        _arrayList.Add(qilaba);
        _arrayList.Add(jinjitingche);
        _arrayList.Add(zhuchezhidong);
        _arrayList.Add(dianjixuanze);
        _arrayList.Add(nijiangbeng1);
        _arrayList.Add(nijiangbeng2);
        _arrayList.Add(nijiangbeng3);
        _arrayList.Add(fangpenqi);
        _arrayList.Add(diaohuan);
        _arrayList.Add(dangweixuanze);
        _arrayList.Add(dingqujinkou);
        _arrayList.Add(dingquzhuanzhou);
        _arrayList.Add(dingquzhuansu);
        _arrayList.Add(kaiguanqianhou);
    }

    void Start()
    {
        // ConnectTCP only builds the master and hooks its events; polling starts on the next
        // Update because isConnect is now true.
        ConnectTCP();
    }

    /// <summary>
    /// Disposes the current master before building a new one, so MBmaster must already exist when
    /// this is called.
    /// </summary>
    public void ReConnect()
    {
        CloseTcp();
        ConnectTCP();
    }

    public void ConnectTCP()
    {
        MBmaster = new ModbusTcp.Master(ip, (ushort)port);
        MBmaster.OnResponseData += MBmaster_OnResponseData;
        MBmaster.OnException += MBmaster_OnException;
        // Setting isConnect here lets Update start sending read requests.
        isConnect = true;
    }

    private void CloseTcp()
    {
        // isConnect is cleared before disposal, so Update stops issuing reads against the master
        // being disposed.
        isConnect = false;
        MBmaster.Dispose();
    }

    private void MBmaster_OnResponseData(ushort id, byte function, byte[] values)
    {
        // The copy and the hex string are built in the same loop. An empty payload leaves the
        // string empty, and that case reconnects instead of decoding.
        byte[] second = new byte[values.Length];
        data = values;
        string str = string.Empty;
        for (int i = 0; i < data.Length; i++)
        {
            str += string.Format("{0:X2} ", data[i]);

            second[i] = data[i];
        }
        if (string.IsNullOrEmpty(str))
        {
            CloseTcp();
            ConnectTCP();//接收为空重新连接

            return;
        }

        // Both requests in this class pass their function code as the request id, 3 for reads and
        // 6 for writes, so the switch separates read replies from write replies.
        switch (id)
        {

            // Commands id according to the unique command.
            case 03:
                //读取寄存器
                Debug.Log("读取寄存器通讯正常");
                // Register data starts at byte 9 of the reply. For example, a 53-byte reply gives
                // (53 - 9) / 2 = 22 registers.
                int num = (values.Length - 9) / 2;  //读取到寄存器值的个数

                short[] regsvalue = new short[num];

                int Index = 0;

                for (int i = 0; i < num; i++)
                {
                    // Each register is rebuilt high byte first: the bytes 0x01 and 0x2C give
                    // 0x012C, which is 300.
                    regsvalue[i] = second[9 + Index];
                    regsvalue[i] <<= 8;
                    regsvalue[i] += second[10 + Index];//防止小端模式

                    Index += 2;
                }
                // Form_Display receives the whole copied reply and reads it at fixed byte offsets.
                Form_Display(second);
                break;
            case 06:
                Debug.Log("写单路寄存器通讯正常");
                break;
            default:
                break;

        }



    }

    /// <summary>
    /// Logs the failed request by id and then a generic message; the connection and the fields stay
    /// as they are.
    /// </summary>
    private void MBmaster_OnException(ushort id, byte function, byte exception)
    {
        switch (id)
        {

            // Commands id according to the unique command.
            case 03:
                //读取寄存器
                Debug.Log("读取寄存器通讯正常");
                break;
            case 06:
                Debug.Log("写单路寄存器通讯异常");
                break;
            default:
                break;

        }
        String exc = "Modbus says error: ";
        Debug.Log("Modbus slave exception");

    }

    private void Update()
    {
        // A new read request goes out every frame while connected, without waiting for the
        // previous reply.
        if (isConnect)
        {
            ReadDataToUnity();
        }
    }

    //获取25个寄存器，11种开关状态，14个实时数据，
    //将十一种开关状态存入数组index【0-10】中，将14个实时数据存入数组index【11-24】
    private void Form_Display(byte[] values)
    {
        // Bits 0 to 7 of byte 9 set the first eight switch flags in declaration order; a set bit
        // means pressed.
        if ((values[9] & 1) != 0)
        {
            bengkaiguan = true;
        }
        else
        {
            bengkaiguan = false;
        }

        if (((values[9] >> 1) & 1) != 0)
        {
            qilaba = true;
        }
        else
        {
            qilaba = false;
        }

        if (((values[9] >> 2) & 1) != 0)
        {
            jinjitingche = true;
        }
        else
        {
            jinjitingche = false;
        }

        if (((values[9] >> 3) & 1) != 0)
        {
            zhuchezhidong = true;
        }
        else
        {
            zhuchezhidong = false;
        }

        if (((values[9] >> 4) & 1) != 0)
        {
            dianjixuanze = true;
        }
        else
        {
            dianjixuanze = false;
        }

        if (((values[9] >> 5) & 1) != 0)
        {
            nijiangbeng1 = true;
        }
        else
        {
            nijiangbeng1 = false;
        }

        if (((values[9] >> 6) & 1) != 0)
        {
            nijiangbeng2 = true;
        }
        else
        {
            nijiangbeng2 = false;
        }

        if (((values[9] >> 7) & 1) != 0)
        {
            nijiangbeng3 = true;
        }
        else
        {
            nijiangbeng3 = false;
        }

        // Bit 0 of byte 10 sets fangpenqi. The remaining bits encode three-way selectors as pairs
        // of bits.
        if ((values[10] & 1) != 0)
        {
            fangpenqi = true;
        }
        else
        {
            fangpenqi = false;
        }

        // The first bit wins when both are set, and neither set gives 0. For example, byte 10 =
        // 0x06 has bits 1 and 2 set and gives diaohuan = 1.
        if (((values[10] >> 1) & 1) != 0)
        {
            diaohuan = 1;
        }
        else if (((values[10] >> 2) & 1) != 0)
        {
            diaohuan = 2;
        }
        else
        {
            diaohuan = 0;
        }

        // Neither bit set gives 0.4, the middle value; bit 3 gives 0.2 and bit 4 gives 0.7.
        if (((values[10] >> 3) & 1) != 0)
        {
            dangweixuanze = 0.2f;
        }
        else if (((values[10] >> 4) & 1) != 0)
        {
            dangweixuanze = 0.7f;
        }
        else
        {
            dangweixuanze = 0.4f;
        }

        if (((values[10] >> 5) & 1) != 0)
        {
            dingqujinkou = 1;
        }
        else if (((values[10] >> 6) & 1) != 0)
        {
            dingqujinkou = -1;
        }
        else
        {
            dingqujinkou = 0;
        }

        // This pair spans two bytes: bit 7 of byte 10 and bit 0 of byte 11.
        if (((values[10] >> 7) & 1) != 0)
        {
            dingquzhuanzhou = 1;
        }
        else if ((values[11] & 1) != 0)
        {
            dingquzhuanzhou = -1;
        }
        else
        {
            dingquzhuanzhou = 0;
        }

        if (((values[11] >> 1) & 1) != 0)
        {
            dingquzhuansu = 1;
        }
        else if (((values[11] >> 2) & 1) != 0)
        {
            dingquzhuansu = -1;
        }
        else
        {
            dingquzhuansu = 0;
        }
        //开关前后

        if (((values[11] >> 3) & 1) != 0)
        {
            // These two checks have no else branch, so with neither bit set kaiguanqianhou keeps
            // its previous value. If both bits are set, bit 4 is applied last and the value ends
            // as -1.
            kaiguanqianhou = 1;
        }

        if (((values[11] >> 4) & 1) != 0)
        {
            kaiguanqianhou = -1;
        }



        // Only the first decoded reply copies these two values into the list; later replies leave
        // those entries unchanged.
        if (isFirst)
        {
            isFirst = false;
            _arrayList[12] = dingquzhuanzhou;
            _arrayList[9] = diaohuan;
        }


        // 实时数据
        byte[] by = new byte[4];

        // Ten 4-byte floats start at byte 13, and float i uses bytes 13 + 4i to 16 + 4i. Each is
        // stored most significant byte first, so the bytes are reversed into by for BitConverter
        // on a little-endian machine. A 22-register reply is exactly 53 bytes, so float 9 ends at
        // byte 52, its last byte.
        float[] d1 = new float[10];
        for (int i = 0; i < 10; i++)
        {
            by[3] = values[i * 4 + 13];
            by[2] = values[i * 4 + 14];
            by[1] = values[i * 4 + 15];
            by[0] = values[i * 4 + 16];

            d1[i] = BitConverter.ToSingle(by, 0);
        }

        // Floats 0 to 6 fill the pump and rotation fields in order, and floats 8 and 9 fill youmen
        // and brake.
        pumpSpeed1 = d1[0];
        pumpSpeed2 = d1[1];
        pumpSpeed3 = d1[2];
        dingquzhuansu_double = d1[3];
        pumpDesity = d1[4];
        pumpniandu = d1[5];
        pumpshishui = d1[6];

        youmen = d1[8];
        brake = d1[9];
        // Listeners of GetBengChongByHard receive the three pump speeds after every decoded reply.
        GlobalEvent.DispatchEvent(Manage.Control.PropertyConst.GetBengChongByHard, pumpSpeed1, pumpSpeed2, pumpSpeed3);





    }


    private double PumpVolume(bool _switchValue, float pumpSpeed)
    {
        // Gives the speed when the switch is on and zero when it is off; for example, (true, 40)
        // gives 40.
        return (_switchValue ? 1 : 0) * pumpSpeed;
    }
    private bool currentValue;
    public void eRR_onOrOff(bool value)
    {
        // Returns early when value matches the last requested state. currentValue starts false, so
        // a first call with false sends nothing.
        if (this.currentValue == value)
        {
            if (this.currentValue == value)
            {
                return;
            }
        }
        this.currentValue = value;
        if (value)
        {
            // Only bit 0 of the first byte changes: OR with 1 sets it and AND with 254 clears it,
            // while bits 1 to 7 keep their earlier state.
            this.RelayByte[0] = (byte)(this.RelayByte[0] | 1);
        }
        else
        {
            this.RelayByte[0] = (byte)(this.RelayByte[0] & 254);
        }

        // The second byte is zeroed before every send.
        this.RelayByte[1] = 0;
        this.eRR_send(this.RelayByte);


    }
    // 打开或关闭继电器
    private bool isConnect;
    private void eRR_send(byte[] Rbyte)
    {
        // Writes the two bytes to register 0x32 on slave 1 with request id 6, so the reply lands
        // in case 06 of the response handler.
        MBmaster.WriteSingleRegister(6, 1, 0x32, Rbyte);
    }// END_eRR_send()

    /// <summary>
    /// Persists between calls, so relay bits set earlier are carried into later writes.
    /// </summary>
    private byte[] RelayByte = new byte[2];

    // 写一个寄存器到从机
    // Param
    //	slaveID		从机 ID
    //	regAddr		寄存器地址
    //	Addr		数据
    public void WriteDataToUnity(string TxtValue1)
    {
        //检验从机ID是否符合0~255
        string txtSlave = "1";
        UInt16 SlaveID;
        try
        {
            SlaveID = Convert.ToUInt16(txtSlave);
        }
        catch
        {
            return;
        }

        if (SlaveID > 255 || SlaveID < 0)
        {
            // 错误
            return;
        }

        // 寄存器地址
        string txtReg = "32";
        string strReg = String.Empty;
        bool isOK;
        // formatchecking pads "32" to "0032", which parses as hex 0x32, the register that eRR_send
        // writes.
        formatchecking(txtReg, 4, out strReg, out isOK);
        if (!isOK)
        {
            return;
        }
        UInt16 regAddress = Convert.ToUInt16(strReg, 16);

        //寄存器数值

        string txtAddr = TxtValue1;
        string strAddr = String.Empty;
        // TxtValue1 must be 1 to 4 hex digits, or the method returns; for example, "1A" becomes
        // "001A".
        formatchecking(txtAddr, 4, out strAddr, out isOK);
        if (!isOK)
        {
            return;
        }

        byte[] Addr = new byte[2];
        int j = 0;
        // The four hex digits become two bytes, high byte first: "001A" gives 0x00 and then 0x1A.
        for (int i = 0; i < 4; i += 2)
        {
            Addr[j] = Convert.ToByte(strAddr.Substring(i, 2), 16);// 16进制转换
            j++;
        }

        // 拼合报文
        ushort length = 6;
        byte[] buf = new byte[6 + 6];

    }

    #region 客户端读数据

    // 读寄存器 
    // 功能码 03
    // Param
    //	slaveID		从机 ID
    //	regAddr		寄存器首地址
    //	count		读取个数
    public void ReadDataToUnity()
    {
        //检验从机ID是否符合0~255
        string txtSlave = "1";
        UInt16 SlaveID;
        try
        {
            SlaveID = Convert.ToUInt16(txtSlave);
        }
        catch
        {
            return;
        }

        if (SlaveID > 255 || SlaveID < 0)
        {
            // 错误
            return;
        }

        // 功能码
        UInt16 func = 0x03;

        // 寄存器地址
        string txtReg = "0";
        string strReg = String.Empty;
        bool isOK;
        // "0" is padded to "0000", so reading starts at register address 0.
        formatchecking(txtReg, 4, out strReg, out isOK);
        if (!isOK)
        {
            return;
        }
        UInt16 regAddress = Convert.ToUInt16(strReg, 16);

        // 数量
        string txtNum = "22";
        isOK = true;
        try
        {
            UInt16 value = Convert.ToUInt16(txtNum);
            bool b = (Convert.ToUInt16(txtNum) > 99);
        }
        catch
        {
            isOK = false;
        }

        if (!isOK)
        {
            return;
        }

        //判断数量是否大于九十九或等于0
        if (Convert.ToUInt16(txtNum) > 99 | Convert.ToInt16(txtNum) == 0)
        {
            isOK = false;
        }

        if (!isOK)
        {
            return;
        }

        UInt16 count = Convert.ToUInt16(txtNum);

        // 拼合报文
        byte[] buf = new byte[100];

        string str = String.Empty;
        string str2 = String.Empty;
        for (int i = 0; i < buf.Length; i++)
        {
            str2 += string.Format("{0:X2} ", buf[i]);
        }

        str = str2;
        str += func.ToString();
        str += "\r\n";
        str += regAddress.ToString();
        str += "发送\r\n";
        // Sends the read with function code 3 as the request id, to slave 1, for 22 registers from
        // address 0. The reply arrives later through MBmaster_OnResponseData.
        MBmaster.ReadHoldingRegister(func, (byte)SlaveID, regAddress, count);
    }
    #endregion

    // 将输入的字符进行检测校验
    public static void formatchecking(string strinput, int length, out string stroutput, out bool Valid)
    {
        // Accepts 1 to length hex digits and left-pads them with zeros to exactly length. Any
        // other length or a non-hex character gives an empty output and Valid false. For example,
        // ("3F", 4) gives "003F", while "", "12345" or "G1" are rejected. strinput must not be
        // null.
        stroutput = String.Empty;
        Valid = true;

        if (strinput.Length <= length && strinput.Length > 0)
        {
            for (int i = 0; i < strinput.Length; i++)
            {
                // 是否是16进制
                byte bval;
                try
                {
                    // Each character is parsed on its own as base 16, and Convert throws for
                    // anything that is not a hex digit.
                    bval = Convert.ToByte(strinput[i].ToString(), 16);
                }
                catch
                {
                    Valid = false;
                    stroutput = String.Empty;
                    break;
                }
                stroutput += strinput[i];

            }

            if (Valid && strinput.Length < length)
            {
                // 不足的，补零初始化
                for (int i = 0; i < (length - strinput.Length); i++)
                {
                    // Each pass adds one leading zero, so "3F" with length 4 takes two passes.
                    stroutput = '0' + stroutput;
                }
            }
        }
        else
        {
            Valid = false;
            stroutput = String.Empty;
        }
    }
}
