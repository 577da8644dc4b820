/*
 * Runs one robot-and-magnet puzzle level. Clicking a color button pushes the robot right when the
 * chosen index differs from the magnet's current sprite index, and left when it matches. Up/Down
 * or W/S push the robot vertically. A repeating timer started in Start flips the magnet between
 * sprite indices 0 and 1. When the robot touches an object whose name contains "bad_robot", input
 * and the timer stop, a particle effect plays, and LevelDone fires once that effect reports it is
 * done.
 */
using UnityEngine;
using EduUtils;
using EduUtils.Visual;
using UnityEngine.Events;
using EduUtils.Events;

public class RobotMagnet : MonoBehaviour {
    public ParticleSystemCleaner goodEffectPrefab;
    public ParticleSystemCleaner splashEffectPrefab;

    public GameObject robot;
    public GameObject robotRocket;
    public Rigidbody2D robotRigidBody2D;
    public GameObject[] buttons;
    public GameObject[] buildings;
    public GameObject badRobot;
    /// <summary>
    /// Seconds before the first magnet flip and between later flips, passed to InvokeRepeating in
    /// Start.
    /// </summary>
    public float magnetColorChangeTimer = 5f;
    /// <summary>
    /// Force used in the single AddForce call of each move; velocity is zeroed first, so each move
    /// starts from rest.
    /// </summary>
    public float robotAttractForce = 50;
    public SimpleSpriteSequence magnet;
    public event UnityAction LevelDone;
    public event UnityAction<int> DoSound;

    /// <summary>
    /// Gates both button clicks and keyboard moves; putQ sets it true at the end of Start and
    /// reaching the bad robot sets it false.
    /// </summary>
    public bool canClick;
    /// <summary>
    /// Stays -1 until a button is clicked, so it differs from either magnet index and any collision
    /// before a click pulls the robot right.
    /// </summary>
    private int colorClickedIndex = -1;
    private KeyboardEventSystem keyboard;
    [ReadOnly]
    public bool moveUp;
    [ReadOnly]
    public bool moveDown;

    void Start () {
        foreach (GameObject btn in buttons) {
            btn.GetOrAddComponent<MouseEventSystem>().MouseEvent += ButtonClicked;
        }

        robot.GetOrAddComponent<ColliderEventSystem>().ColliderEntered += RobotColliderEntered;

        keyboard = KeyboardEventSystem.getInstance();

        keyboard.addKey(KeyCode.UpArrow);
        keyboard.addKey(KeyCode.DownArrow);
        keyboard.addMap(KeyCode.W, KeyCode.UpArrow);
        keyboard.addMap(KeyCode.S, KeyCode.DownArrow);
        keyboard.KeyBoardEvent += keyboard_KeyBoardEvent;

        // CancelInvoke in RobotColliderEntered is what stops this repeat.
        InvokeRepeating("ChangeMagnetColor", magnetColorChangeTimer, magnetColorChangeTimer);

        putQ();
    }

    private void keyboard_KeyBoardEvent(KeyboardEventType keyboardEventType, KeyCode keyCode) {

        if (!canClick) {
            return;
        }

        // Only key presses act; key releases are ignored.
        if (keyboardEventType == KeyboardEventType.DOWN) {
            if (keyCode == KeyCode.UpArrow) {
                GoUp();
            }

            if (keyCode == KeyCode.DownArrow) {
                GoDown();
            }
        }
    }

    private void GoUp() {
        Debug.Log("up");

        if (DoSound != null) {
            DoSound(2);
        }

        // Zeroing velocity first makes the new push replace the current motion instead of adding
        // to it.
        robotRigidBody2D.velocity = Vector2.zero;
        robot.transform.eulerAngles = new Vector3(0, 0, 90);
        robotRigidBody2D.AddForce(Vector2.up * robotAttractForce);
        if (!robotRocket.activeSelf) {
            robotRocket.SetActive(true);
        }
    }


    private void GoDown() {
        Debug.Log("down");

        if (DoSound != null) {
            DoSound(2);
        }

        robotRigidBody2D.velocity = Vector2.zero;
        robot.transform.eulerAngles = new Vector3(0, 0, 270);
        robotRigidBody2D.AddForce(Vector2.down * robotAttractForce);
        if (!robotRocket.activeSelf) {
            robotRocket.SetActive(true);
        }
    }

    private void AttractRobot() {
        // Example: with the magnet at index 1 and button 0 last clicked, 0 != 1, so the robot is
        // pushed right; a matching index leaves it stopped.
        if (colorClickedIndex != magnet.CurrentSpriteIndex) {
            robotRigidBody2D.velocity = Vector2.zero;
            robot.transform.rotation = Quaternion.identity;
            robotRigidBody2D.AddForce(Vector2.right * robotAttractForce);
            if (!robotRocket.activeSelf) {
                robotRocket.SetActive(true);
            }
        }
    }

    private void RobotColliderEntered(ColliderEventSystem eventTarget, Collider2D other) {
        // Button colliders are ignored, so touching them neither stops nor pulls the robot.
        if (other.name.Contains("btn")) {
            return;
        }

        if (other.name.Contains("bad_robot")) {
            canClick = false;
            // Stops the magnet flipping, so its color stays fixed after the win.
            CancelInvoke();
            if (robotRocket.activeSelf) {
                robotRocket.SetActive(false);
            }

            if (DoSound != null) {
                DoSound(1);
            }

            var goodEffect = Instantiate<ParticleSystemCleaner>(goodEffectPrefab, robot.transform.position, Quaternion.identity);
            // LevelDone is raised only from this callback, so the win waits for the effect to
            // finish.
            goodEffect.ParticleSystemDone += GoodEffectDone;
        }
        else {
            // Any other contact halts the robot before AttractRobot decides whether to pull it
            // right again.
            robotRigidBody2D.velocity = Vector2.zero;
            if (robotRocket.activeSelf) {
                robotRocket.SetActive(false);
            }

            AttractRobot();
        }
    }

    private void GoodEffectDone(EduUtils.Events.ParticleSystemEvent target) {
        if (LevelDone != null) {
            LevelDone();
        }
    }

    private void ChangeMagnetColor() {
        magnet.setCurrentSpriteIndex(magnet.CurrentSpriteIndex == 0 ? 1 : 0);
    }

    private void ButtonClicked(GameObject target, MouseEventType type) {
        if (type == MouseEventType.Click && canClick) {
            // Position of the clicked button in buttons; the code below treats the buttons as
            // indices 0 and 1 only.
            colorClickedIndex = System.Array.IndexOf(buttons, target);

            // The unchosen button returns to full opacity and the chosen one is dimmed to half,
            // marking the current choice.
            SpriteRenderer otherBtn = buttons[(colorClickedIndex == 0) ? 1 : 0].GetComponent<SpriteRenderer>();
            otherBtn.color = new Color(otherBtn.color.r, otherBtn.color.g, otherBtn.color.b, 1f);
            SpriteRenderer clickBtn = buttons[colorClickedIndex].GetComponent<SpriteRenderer>();
            clickBtn.color = new Color(clickBtn.color.r, clickBtn.color.g, clickBtn.color.b, 0.5f);

            if (DoSound != null) {
                DoSound(2);
            }

            // This is the same rightward pull as AttractRobot. With the magnet at index 0,
            // clicking button 1 pushes the robot right, while clicking button 0 turns it 180
            // degrees and pushes it left.
            if (colorClickedIndex != magnet.CurrentSpriteIndex) {
                robotRigidBody2D.velocity = Vector2.zero;
                robot.transform.rotation = Quaternion.identity;
                robotRigidBody2D.AddForce(Vector2.right * robotAttractForce);
                if (!robotRocket.activeSelf) {
                    robotRocket.SetActive(true);
                }
            }
            else {
                robotRigidBody2D.velocity = Vector2.zero;
                robot.transform.eulerAngles = new Vector3(0, 0, 180);
                robotRigidBody2D.AddForce(Vector2.left * robotAttractForce);
                if (!robotRocket.activeSelf) {
                    robotRocket.SetActive(true);
                }
            }
        }
    }

    /// <summary>
    /// Enables input; called once at the end of Start.
    /// </summary>
    private void putQ() {
        canClick = true;
    }
}
