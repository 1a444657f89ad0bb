using UnityEngine;

public class MinaSpawnerBoss : MonoBehaviour
{
    public GameObject mina;
    private GameObject minaInstance;
    public Transform[] minaInitPos;
    public Transform minaGoalPos;
    private Rigidbody2D rb;
    public float minaSpeed;

    private int WhichMinaToSpawn;

    private Vector2 nextPOS;
    private Vector2 direction;

    public float spawnMinaAfter = 0.5f;

    void Start()
    {
        Invoke("SpawnMina", 2);
    }

    /// <summary>
    /// Spawns one mine at a start point and aims it at minaGoalPos. ApplySpeed runs 0.3 s later and
    /// schedules the next spawn, so spawns repeat every 0.3 s + spawnMinaAfter.
    /// </summary>
    void SpawnMina()
    {
        int spawnIndex = Random.Range(0, 20);



        nextPOS = new Vector2(minaGoalPos.transform.position.x, minaGoalPos.transform.position.y);
        Vector2 startPos = new Vector2(minaInitPos[spawnIndex].transform.position.x, minaInitPos[spawnIndex].transform.position.y);

        // Unit vector from spawn to goal. For example, start (0,0) and goal (3,4) give (0.6,0.8).
        // A zero-length difference normalizes to zero, so the mine stays still.
        direction = nextPOS - startPos;
        direction.Normalize();

        SFXCtrl.instance.ExplosionDumai(minaInitPos[spawnIndex].transform.position);

        minaInstance = Instantiate(mina, minaInitPos[spawnIndex].transform.position, Quaternion.Euler(new Vector3(0, 0, 0)));
        if (minaInstance != null)
        {
            rb = minaInstance.GetComponent<Rigidbody2D>();
        }

        Invoke("ApplySpeed", 0.3f);

    }

    private void ApplySpeed()
    {
        if (minaInstance != null)
        {
            // rb and direction are shared fields, but they still hold this spawn's values because
            // the next spawn is only scheduled after this line. The speed is per physics step,
            // so it is the same at any frame rate.
            rb.velocity = direction * minaSpeed * Time.fixedDeltaTime;
        }

        // The counter wraps, taking values 0 to 15.
        WhichMinaToSpawn += 1;
        if (WhichMinaToSpawn > 15)
        {
            WhichMinaToSpawn = 0;
        }

        // Rescheduling here, not in SpawnMina, keeps exactly one spawn cycle pending.
        Invoke("SpawnMina", spawnMinaAfter);
    }
}
