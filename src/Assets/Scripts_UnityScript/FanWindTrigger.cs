/*
 * Pushes a player-tagged rigidbody that stays in this trigger while its fan runs. Force and torque
 * are scaled by how close the player is to the trigger's origin.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;
[System.Serializable]
public class FanWindTrigger : MonoBehaviour
{
    public FanController fanController;
    public float maxDist = 0f;
    public Transform ray_check;
    float dist;
    float rel_dist;
    public LayerMask layerMask;
    Vector3 dir;
    public virtual void  OnTriggerStay ( Collider other )  
    {
        if ( this.fanController.bladesOn && this.fanController.ms && other.gameObject.CompareTag("Player") )  
        {
            this.dist = Vector3.Distance(other.transform.position, this.transform.position);
            // The scale is 1 at the trigger's position and 0 at maxDist. For example, maxDist 10
            // and dist 4 give (10 - 4) / 10 = 0.6, so the force is 60 percent of windPower.
            this.rel_dist = ( this.maxDist - this.dist ) / this.maxDist;
            if (Debug.isDebugBuild)              Debug.Log(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("FanWinTrigger.js      dist : ", this.dist), " rel_dist : "), this.rel_dist));
            // The push is applied only when the line from ray_check to the player hits a collider
            // on layerMask.
            if ( Physics.Linecast(this.ray_check.position, other.transform.position, this.layerMask) )              {
                this.dir = this.transform.TransformDirection(Vector3.forward);
                other.rigidbody.AddForce(this.dir * ( this.fanController.windPower * this.rel_dist ));
                other.rigidbody.AddTorque(this.fanController.windTorque.x * this.rel_dist, this.fanController.windTorque.y * this.rel_dist, this.fanController.windTorque.z * this.rel_dist);
            }
        }
    }
    public virtual void  Main ( )  {
    }
}
