/*
 * Synchronises team sizes, scores and the match clock of a MainGameManager over Photon: the
 * writing side sends five values on each serialize tick and remote copies read them back into the
 * same fields.
 */
using UnityEngine;

public class MainGameManagerViewer : Photon.MonoBehaviour
{
    public MainGameManager _mainGameManager;

    void OnPhotonSerializeViewBase(PhotonStream stream, PhotonMessageInfo info)
    {
        if (stream.isWriting)
        {            
            // The write order must match the read order below exactly, and the casts on reading
            // require these fields to stay int, int, int, int and float.
            stream.SendNext(_mainGameManager.RedTeamNum);
            stream.SendNext(_mainGameManager.BlueTeamNum);
            stream.SendNext(_mainGameManager.RedPoint);
            stream.SendNext(_mainGameManager.BluePoint);
            stream.SendNext(_mainGameManager.gameTime);            
        }
        else
        {
            _mainGameManager.RedTeamNum = (int)stream.ReceiveNext();
            _mainGameManager.BlueTeamNum = (int)stream.ReceiveNext();
            _mainGameManager.RedPoint = (int)stream.ReceiveNext();
            _mainGameManager.BluePoint = (int)stream.ReceiveNext();
            _mainGameManager.gameTime = (float)stream.ReceiveNext();                               
        }
    }

    void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
    {
        OnPhotonSerializeViewBase(stream, info);
    }
}
