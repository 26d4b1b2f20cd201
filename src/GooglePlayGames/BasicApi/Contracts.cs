/*
 * Declares callback signatures: a byte-array transform chosen by an encrypt flag, and invitation
 * and turn-based match handlers with an auto-accept or auto-launch flag.
 */
using GooglePlayGames.BasicApi.Multiplayer;
namespace GooglePlayGames.BasicApi
{
    public delegate byte[] BufferEncrypter(bool encrypt, byte[] data);
    public delegate void InvitationReceivedDelegate(Invitation invitation, bool shouldAutoAccept);
}
namespace GooglePlayGames.BasicApi.Multiplayer
{
    public delegate void MatchDelegate(TurnBasedMatch match, bool shouldAutoLaunch);
}
