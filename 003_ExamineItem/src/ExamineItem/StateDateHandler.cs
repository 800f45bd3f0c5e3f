/*
 * StateDateHandler holds no state; StateDateStage is a stage whose enable and disable do nothing
 * and which returns null for any report.
 */
namespace ExamineItem
{
    internal class StateDateHandler
    {
        public StateDateHandler()
        {
           
        }
    }
    //状态阶段
    internal class StateDateStage:ItemStage
    {
        protected override object[] InformationDispose(object[] args)
        {
            return null;
        }

        internal override void DisableStage()
        { }
        internal override void EnableStage()
        { }
    }

}
