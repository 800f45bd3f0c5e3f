/*
 * Shows a text description of a named piece of drilling-rig equipment and plays that equipment's
 * animation. ShowProduce keeps the last animated object's Animator in anim. Each call stops that
 * one and shows its Image again before switching anim to the newly named object. The name then
 * selects which fixed description is written into _text.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ShowEquipProduce : MonoBehaviour
{

    public Text _text;

    public Animator anim;

    void Start()
    {
       
    }

    void Update()
    {
        
    }

	private static Dictionary<string, int> gq;

    public void ShowProduce(string _name)
    {
        // This is skipped when anim is unset, as it may be on the first call if nothing was
        // assigned in the Inspector.
        if (anim)
        {
            anim.enabled = false;
            anim.gameObject.GetComponent<Image>().enabled = true;
        }
        // GameObject.Find returns null when no active object has this name, so _name must name an
        // active object that has an Animator. Otherwise this line throws.
        anim = GameObject.Find(_name).GetComponent<Animator>();
        anim.enabled = true;
        // Each case matches the exact object name. An unmatched name falls to default, which
        // leaves the previous text showing while the new animation still plays.
        switch (_name)
        {
            case "天车台":
                _text.text = "天车台:用来安放天车及天车架，" +
                    "天车架是供安装、维修天车时起吊天车之用。" +
                    "天车台上有检修天车的过道，周围有护栏。";
                break;
            case "井架主体":
                _text.text = "井架主体；由型钢材、横、斜拉筋组成的空间桁架。";
                break;
            case "二层台":
                _text.text = "二层台；操作台和指梁组成，是起下作业时井架工工作场所。塔形井架二层台在井架内部，其余井架二层台在架外前侧。";
                break;
            case "工作梯":
                _text.text = "工作梯：有盘旋式和直立式两种，是井架工上下井架的通道。此外还有起升人字架等。";
                break;
			case "钻机底座":
				_text.text = "钻机底座：是支持井架，构成钻台，并成为井口装置(套管头、防喷器等)的安装与操作空间。" +
					"井架底座有两种形式，一种是固定在混凝土基墩上而与井架完全分开的，称固定式井架底座；另一种" +
					"则构成井架的一部分，称运移式或活动式井架底座。";
					break;
			case "绞车":
				_text.text = "绞车:是钻机起升系统的主要设备，也是钻机的核心部件，" +
					"它在钻井工作中起着重要的作用";
				break;
			case "泥浆泵":
				_text.text = "泥浆泵是在钻探过程中，向钻孔输送泥浆或水等冲洗液的机械。泥浆泵是钻探机械设备的重要组成部分。它的主要作用是在钻进过程中将泥浆随钻头钻进注入井\r\n" +
							 "下，起着冷却钻头，清洗钻具、固着井壁、驱动钻进，并将打钻后岩屑带回地面的作用。在常用的正循环钻探中，泥浆泵是将地表冲洗介质─清水、泥浆或聚合物冲洗液在一定的压力下，经过高压软管、水龙头及钻杆柱中心孔直送钻头的底端，以达到冷却钻头、将切削下来的岩屑清除并输送到地表的目的。常用的泥浆泵是活塞式或柱塞式的，由动力机带动泵的曲轴回转，曲轴通过十字头再带动活塞或柱塞在泵缸中做往复运动。在吸入和排出阀的交替作用下，实现压送与循环冲洗液的目的\r\n";
				break;
			case "井控装置":
				_text.text = "井控装置：又称井口装置及控制系统。由五部分组成：\r\n" +
							 "◆井控管汇：节流管汇、压井管汇、防喷管汇和放喷管线等；\r\n" +
							 "◆内防喷工具：方钻杆上、下旋塞、钻具止回等；\r\n" +
							 "◆井控仪器仪表：综合录井仪、液面监测仪等；\r\n" +
							 "◆钻井液净化、灌注装置: 钻井液净化系统、除气装置、增加密度及自动灌注装置等；\r\n" +
							 "◆专用设备及工具: 旋转头、自封头、不压井起下装置、清理障碍物专用工具及灭火设备等。\r\n";
				break;

            default:
                break;
        }
    }
}
