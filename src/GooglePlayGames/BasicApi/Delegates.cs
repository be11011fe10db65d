/*
 * Declares a byte-array transform taking an encrypt flag, and an invitation callback with an
 * auto-accept flag.
 */
namespace GooglePlayGames.BasicApi
{
    public delegate byte[] BufferEncrypter (bool encrypt, byte[] data);

    public delegate void InvitationReceivedDelegate (GooglePlayGames.BasicApi.Multiplayer.Invitation invitation, bool shouldAutoAccept);
}
