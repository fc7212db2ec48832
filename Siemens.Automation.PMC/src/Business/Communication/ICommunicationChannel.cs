/*
 * Contract for a device communication channel. Most operations come in two forms, one acting on
 * the channel itself and one taking a string id. Connect calls accept an optional
 * Action<DeviceAction> callback for the device action and return the resulting CommunicationState.
 */
using System;
using Siemens.Automation.PMC.Business.Devices;

namespace Siemens.Automation.PMC.Business.Communication
{
    public interface ICommunicationChannel
    {
        string DefaultActionName { get; }

        /// <summary>
        /// 获取通道状态
        /// </summary>
        /// <returns></returns>
        CommunicationState State();

        CommunicationState State(string id);

        /// <summary>
        /// 连接
        /// </summary>
        /// <param name="initDeviceAction"></param>
        /// <returns></returns>
        CommunicationState Connect(Action<DeviceAction> initDeviceAction = null);

        CommunicationState Connect(string text, Action<DeviceAction> initDeviceAction = null);

        CommunicationState Connect(string id, string text, Action<DeviceAction> initDeviceAction = null);

        /// <summary>
        /// The longest Connect overload adds checkConfig, and the shorter overloads omit text, id
        /// or both.
        /// </summary>
        CommunicationState Connect(string id, string text, bool checkConfig, Action<DeviceAction> initDeviceAction = null);

        /// <summary>
        /// 退出连接
        /// </summary>
        void Disconnect();

        void Disconnect(string id);

        /// <summary>
        /// 创建请求
        /// </summary>
        /// <param name="id"></param>
        /// <param name="parameters"></param>
        /// <returns></returns>
        IRequest CreateRequest(string id, params object[] parameters);

        /// <summary>
        /// 处理请求
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        bool Process(IRequest request);

        /// <summary>
        /// Takes the same id and parameters as CreateRequest, hands the request back through out
        /// and returns a success flag.
        /// </summary>
        bool Process(out IRequest request, string id, params object[] parameters);

        /// <summary>
        /// Error text and details come back through out parameters rather than as a return value.
        /// </summary>
        void CommunicationErrorMessage(out string text, out string details);

        void CommunicationErrorMessage(string id, out string text, out string details);

        bool IsAConnectedChannel();
    }
}
