/*
 * On death the dummy moves to layer 24 and queues one of two death animations. The choice depends
 * on whether the showroom unit stands to its left.
 */
using UnityEngine;

public class TrainingDummyController : MonoBehaviour, Dieable
{
    public void onDie()
    {
        gameObject.layer = 24;
        if(ShowroomController.instance.unit.transform.position.x < transform.position.x)
        {
            GetComponent<Animation>().PlayQueued("TrainingDummyDeath");
        }
        else
        {
            GetComponent<Animation>().PlayQueued("TrainingDummyDeathTwo");
        }
    }

    public void onDieFinal()
    {

    }
}
