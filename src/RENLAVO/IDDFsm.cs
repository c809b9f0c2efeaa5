using System;


namespace RENLAVO
{
    /// <summary>
    /// Define interface of base methods for a state.
    /// 实现状态基类
    /// OnEnter在进入的时候进行回调
    /// OnUpdate每帧更新时候进行回调
    /// OnExit在退出的时候进行回调
    /// </summary>
    /// <typeparam name="STATE"></typeparam>
    /// <typeparam name="FSM"></typeparam>
    public interface IDDFsm<STATE, FSM>
            where STATE : struct, IComparable
            where FSM : class, IDDFsm<STATE, FSM>
    {
        DDState<STATE, FSM> pCurrentState { get; }
        STATE pKey { get; set; }

        DDState<STATE, FSM> GetState(STATE aState);

        STATE pDefaultKey { get; set; }

        /// <summary>
        /// With params, a call with no data gets an empty aData array, never null.
        /// </summary>
        void SetNextState(STATE aKey, params object[] aData);
        void AddState(DDState<STATE, FSM> aState);

        // 更新状态机的状态
        bool UpdateFsm();

        void AddEmptyState(STATE aState);

        /// <summary>
        /// Refers back to the concrete FSM type, matching the constraint that FSM implements this
        /// interface itself.
        /// </summary>
        FSM __pRealFsm { get; set; }
    }
}
