/*
 * Declares the container, message and event contracts, plus MsgCallBack, a per-MsgID handler table
 * filled by Register and dispatched by OnMessage.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public enum ContainerID
{
	ResetUser,
	SimulationThread_CL,
	Simulation,
    CallBack,
    InGame_CtrlAction,
    InGame_Camera,
};

public delegate void dgEventFinish(IEvent _event);
public delegate void dgMessage();
public delegate void dgMsgInvoke(MsgID selMsgID);


public interface IMessage
{
	void Clear();
}

public interface IContainer
{
	void Clear();
}

public interface IEvent
{
	void Register(dgEventFinish OnEventFinish, IMessage inputMsg, IMessage outputMsg);	// 이벤트 일원화 //
	void Start();
	bool Active(dgEventFinish onFinish);
	void Break();
}


[Serializable]
public class MsgCallBack
{
	/// <summary>
	/// Unknown ids and ids whose slot holds no delegate are ignored without logging.
	/// </summary>
	public void OnMessage(MsgID msgId)
	{
		if (msgMethodDic.ContainsKey(msgId) == false)
		{
			return;
		}

		if (msgMethodDic[msgId] == null)
		{
			return;
		}

		msgMethodDic[msgId](msgId);		
	}

	public void Register(MsgID msgId, dgMsgInvoke method)
	{
		if (msgMethodDic.ContainsKey(msgId) == false)
			msgMethodDic.Add(msgId, default(dgMsgInvoke));

		// A second handler for the same id is still chained after the error is logged, so
		// OnMessage then runs both in registration order.
		if (msgMethodDic[msgId] != null)
		{
			Logger.LogError(logType.IG_coach, "Method Doubled => MsgID:" + msgId);
		}

		msgMethodDic[msgId] += method;
	}

	private Dictionary<MsgID, dgMsgInvoke> msgMethodDic = new Dictionary<MsgID, dgMsgInvoke>();
}
