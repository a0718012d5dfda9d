/*
 * Keeps this player visually riding along with the partner whose id is the player's loveId. Every
 * half second it looks the partner up, or, once found, copies the partner's mount animation, mount
 * type and current clip whenever the partner's action state changes. Every frame it snaps the
 * position to a bone on the partner's mount and copies the partner's rotation.
 */
using UnityEngine;
using com.game.vo;
using com.game;
using com.u3d.bases.display.character;
using com.u3d.bases.display;

class FollowLovePlayer : MonoBehaviour
{
    public PlayerDisplay player;
    PlayerDisplay lover;
    Transform to;
    int state = -1;
    float nextTime;

    void Update()
    {
        if (Time.time > nextTime)
        {
            nextTime = Time.time + 0.5f;
            if (lover == null)
            {
                // Returns right after the lookup, so the first copy of the partner's animation
                // waits for the next half-second tick.
                lover = AppMap.Instance.GetPlayer((player.GetVo() as PlayerVo).loveId.ToString());
                return;
            }
            else if (lover.Controller && lover.Controller.ACTControler && state != lover.Controller.ACTControler.State)
            {
                if (player.Controller && player.Controller.ACTControler)
                {
                    player.Controller.enabled = false;
                    player.Controller.ACTControler.MountAnimation = lover.Controller.ACTControler.MountAnimation;
                    player.Controller.ACTControler.MountType = lover.Controller.ACTControler.MountType;
                    player.Controller.ACTControler.SetImmediately(lover.Controller.ACTControler.CurClipName);
                    // Starts at -1, so the first tick with both controllers present makes a copy;
                    // after that it copies again only when the partner's state differs from the
                    // stored one.
                    state = player.Controller.ACTControler.State;
                }
            }
        }
        if (to)
        {
            transform.position = to.position;
            if (lover != null && lover.GoBase != null)
            {
                transform.eulerAngles = lover.GoBase.transform.eulerAngles;
            }
        }
        else if (lover != null && lover.GoMount)
        {
            // The bone is looked up only while to is unset; if Find returns null, the lookup runs
            // again each frame.
            to = lover.GoMount.transform.Find(lover.GetVo().mountBonePath1);
        }
    }
}
