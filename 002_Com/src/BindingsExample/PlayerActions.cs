using InControl;

namespace BindingsExample
{
    /// <summary>
    /// 司钻手柄的动作集：移动、刹车、顶驱换向、气喇叭
    /// </summary>
    public class PlayerActions : PlayerActionSet
    {
        public PlayerTwoAxisAction Move = new PlayerTwoAxisAction();
        public PlayerAction Brake = new PlayerAction();
        public PlayerAction TopDriveRot = new PlayerAction();
        public PlayerAction Trumpet = new PlayerAction();

        public static PlayerActions CreateWithDefaultBindings()
        {
            return new PlayerActions();
        }
    }
}
