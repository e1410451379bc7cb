/*
 * Callbacks a network layer uses to change scenes, reconnect or report failures.
 */
using System;

public interface INetworkAction
{
    void GoToMenuScene();
    void GoToLoginScene(bool force);
    void OnBreakGamePlay();
    void OnReconnectMode(Action reconnent);
    void OnPacketDisorder();
    void OnException(string msg);
}
