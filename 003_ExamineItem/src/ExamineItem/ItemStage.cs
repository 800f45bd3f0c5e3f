/*
 * Base of the stage tree: each stage keeps a parent link and an ordered child list, which the
 * constructor creates empty. DisposeCurrentStageInformation is the entry point for reporting an
 * operation; it drops calls without arguments and hands the rest to the subclass's
 * InformationDispose.
 */
using System.Collections.Generic;
using UnityEngine;
//创建时，所有的都处于不可用状态必须等待考试开始
namespace ExamineItem
{
    /// <summary>
    /// 物体
    /// </summary>
    public abstract class ItemStage
    {
        /// <summary>
        /// 所有物体阶段
        /// </summary>
        public ItemStage rootStage
        {
            get
            {
                // Recurses through parents, so any node returns the same top-level stage.
                if (superstratumStage != null) return superstratumStage.rootStage;
                return this;//根目录
            }
        }
        /// <summary>
        /// 添加阶段,不是末端不添加阶段
        /// </summary>
        /// <param name="stage">添加的目标阶段</param>
         internal virtual void AddStage(ItemStage stage)
        {
            // The parent link is set before the child is stored; subclasses use it when reporting
            // upward.
            stage.superstratumStage = this;
            stages.Add(stage);
        }
         //上一个阶段
        protected ItemStage superstratumStage;
        //下级阶段
        protected List<ItemStage> stages;
        /// <summary>
        /// 当前阶段处理阶段信息
        /// </summary>
        /// <param name="args">参数</param>
        public object[] DisposeCurrentStageInformation(params object[] args)
        {
            if (args.Length == 0) return null;
            return InformationDispose(args);
        }
        protected abstract object[] InformationDispose(object[] args);
        /// <summary>
        /// 可用阶段
        /// </summary>
        internal abstract void EnableStage();
        /// <summary>
        /// 失效阶段
        /// </summary>
        internal abstract void DisableStage();

        internal ItemStage()
        {
            stages = new List<ItemStage>();
        }
    }
}
