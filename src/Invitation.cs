/*
 * A co-op invitation as returned by the getMultiplayerInvites Cloud Script function:
 * the co-op level, who sent it and the room to join.
 */
using System;

[Serializable]
public class Invitation {

    public int levelId;
    public string inviterId;
    public string inviterName;
    public string roomName;

    public int getLevelId() {
        return levelId;
    }

    public string getInviterName() {
        return inviterName;
    }

    public string getRoomName() {
        return roomName;
    }

    public override bool Equals(object obj) {
        Invitation other = obj as Invitation;
        if (other == null) return false;
        return levelId == other.levelId && inviterId == other.inviterId && roomName == other.roomName;
    }

    public override int GetHashCode() {
        return levelId.GetHashCode() ^ (inviterId == null ? 0 : inviterId.GetHashCode()) ^ (roomName == null ? 0 : roomName.GetHashCode());
    }
}
