// A plain stand-in for the GoogleGPGS plug-in (Google Play Games' real-time multiplayer, not rebuilt):
// it sends nothing and keeps each message it was asked to send, with its room and participant.
using System.Collections.Generic;

public class GoogleGPGS {
    static GoogleGPGS instance = new GoogleGPGS();
    public List<(string roomId, string participantId, byte[] data)> sent = new List<(string, string, byte[])>();

    public static GoogleGPGS Instance() => instance;

    public void SendUnreliableMessage(string roomId, string participantId, byte[] data) => sent.Add((roomId, participantId, data));
}
