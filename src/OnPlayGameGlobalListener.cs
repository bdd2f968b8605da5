/*
 * Callbacks that report the player's id, name and full info, and invitations that are received or
 * removed.
 */
using System;

public interface OnPlayGameGlobalListener
{
    void OnGetPlayerId(String playerId, String playerName, PlayGameUserInfo fullData);

    void OnInvitationReceived(String invitorId, String invitorName);

    void OnInvitationRemoved(String playerId);
}
