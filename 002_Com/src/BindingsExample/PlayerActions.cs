using InControl;

namespace BindingsExample
{
    /// <summary>
    /// 司钻手柄的动作集：移动、刹车、顶驱换向、气喇叭
    /// </summary>
    public class PlayerActions : PlayerActionSet
    {
        public PlayerTwoAxisAction Move;
        public PlayerAction Brake;
        public PlayerAction TopDriveRot;
        public PlayerAction Trumpet;
        // 左摇杆的四个方向，合成Move
        PlayerAction left, right, down, up;

        public PlayerActions()
        {
            left = CreatePlayerAction("Move Left");
            right = CreatePlayerAction("Move Right");
            down = CreatePlayerAction("Move Down");
            up = CreatePlayerAction("Move Up");
            Move = CreateTwoAxisPlayerAction(left, right, down, up);
            Brake = CreatePlayerAction("Brake");
            TopDriveRot = CreatePlayerAction("TopDriveRot");
            Trumpet = CreatePlayerAction("Trumpet");
        }

        /// <summary>
        /// 默认键位：左摇杆移动，Action1刹车，Action2顶驱换向，Action3气喇叭
        /// </summary>
        public static PlayerActions CreateWithDefaultBindings()
        {
            var playerActions = new PlayerActions();
            playerActions.left.AddDefaultBinding(InputControlType.LeftStickLeft);
            playerActions.right.AddDefaultBinding(InputControlType.LeftStickRight);
            playerActions.down.AddDefaultBinding(InputControlType.LeftStickDown);
            playerActions.up.AddDefaultBinding(InputControlType.LeftStickUp);
            playerActions.Brake.AddDefaultBinding(InputControlType.Action1);
            playerActions.TopDriveRot.AddDefaultBinding(InputControlType.Action2);
            playerActions.Trumpet.AddDefaultBinding(InputControlType.Action3);
            return playerActions;
        }
    }
}
