/*
 * Runs one grid level in which a chameleon steps between cells, moved by arrow or WASD keys or by
 * clicking a neighbouring cell. Its row and column come from the name of the cell it is parented
 * to at start. Each step reparents it to the next cell and tweens it into place, and isMoving
 * blocks further input until the tween ends. Collisions pick up colour buckets, switch off
 * electric fields and collect popcorn, and stepping onto a live field of another colour ends the
 * attempt. Results leave through LevelDone (0 cleared, 1 failed) and sounds through DoSound codes
 * 0, 1 and 2.
 */
using System;
using System.Security.Cryptography;
using DG.Tweening;
using EduUtils;
using EduUtils.Events;
using EduUtils.GameUtil;
using EduUtils.Sound;
using EduUtils.Visual;
using UnityEngine;
using UnityEngine.Events;

public class CameleonGrid : MonoBehaviour
{
    public ParticleSystemCleaner popcornEffectPrefab;
    public ParticleSystemCleaner fieldEffectPrefab;

    public GridRep grid;
    public SimpleSpriteSequence cameleon;
    public Transform cameleonTransform;

    public float moveSpeed = 0.3f;
    /// <summary>
    /// Distance from a cell's centre, in the cell's local units, at which the chameleon stops after
    /// a step and at start.
    /// </summary>
    public float cameleonPositionFix = 0.3f;

    public GameObject[] popcorns;

    /// <summary>
    /// Gates both keyboard and mouse input; putQ sets it, and it is cleared when all popcorn is
    /// collected or a live field is entered.
    /// </summary>
    public bool canClick = false;
    
    /// <summary>
    /// True from the start of a step tween until CheckMove runs on its completion; every Go method
    /// returns at once while it is set.
    /// </summary>
    public bool isMoving;

    /// <summary>
    /// Row and column of the cell holding the chameleon, taken from the first and second numbers
    /// after the underscores in a cell name; GoDown raises the row, bounded by grid.rows, and
    /// GoRight raises the column, bounded by grid.cols.
    /// </summary>
    int cameleonXCoord;
    int cameleonYCoord;

    KeyboardEventSystem keyboard;

    [ReadOnly]
    public bool moveLeft;
    [ReadOnly]
    public bool moveRight;
    [ReadOnly]
    public bool moveUp;
    [ReadOnly]
    public bool moveDown;

    /// <summary>
    /// Raised with 0 when all popcorn is collected and with 1 after the death effect finishes.
    /// </summary>
    public event UnityAction<int> LevelDone;
    /// <summary>
    /// Raised with 0 on entering a live field of another colour, 1 on popcorn and 2 on a bucket.
    /// </summary>
    public event UnityAction<int> DoSound;

    int popcornCollected;

    /// <summary>
    /// Rest positions of children 2 and 3 of the current sprite, restored whenever the walk
    /// animator is stopped so the pose does not freeze mid-stride.
    /// </summary>
    private Vector3 leftLegOriginalPosition;
    private Vector3 rightLegOriginalPosition;

    void Start()
    {
        keyboard = KeyboardEventSystem.getInstance();

        // Any earlier mappings and registrations for the arrows are removed before the arrows are
        // added again, and W, A, S and D are mapped onto them so both key sets arrive as arrow key
        // codes.
        keyboard.removeMap(KeyCode.LeftArrow);
        keyboard.removeMap(KeyCode.RightArrow);
        keyboard.removeMap(KeyCode.UpArrow);
        keyboard.removeMap(KeyCode.DownArrow);

        keyboard.removeKey(KeyCode.LeftArrow);
        keyboard.removeKey(KeyCode.RightArrow);
        keyboard.removeKey(KeyCode.UpArrow);
        keyboard.removeKey(KeyCode.DownArrow);

        keyboard.addKey(KeyCode.LeftArrow);
        keyboard.addKey(KeyCode.RightArrow);
        keyboard.addKey(KeyCode.UpArrow);
        keyboard.addKey(KeyCode.DownArrow);

        keyboard.addMap(KeyCode.A, KeyCode.LeftArrow);
        keyboard.addMap(KeyCode.D, KeyCode.RightArrow);
        keyboard.addMap(KeyCode.W, KeyCode.UpArrow);
        keyboard.addMap(KeyCode.S, KeyCode.DownArrow);

        keyboard.KeyBoardEvent += keyboard_KeyBoardEvent;

        cameleon.gameObject.GetOrAddComponent<ColliderEventSystem>().TriggerEntered += CameleonTriggerEntered;

        // Every cell gets a mouse handler; CellClicked works out the direction from the clicked
        // cell's name.
        for(int i = 0;i<grid.Length;i++)
        {
            for(int j = 0;j<grid[i].elements.Length;j++)
            {
                grid[i][j].GetOrAddComponent<MouseEventSystem>().MouseEvent += CellClicked;
            }
        }

        // Read before any step has run the animator, so they hold the rest pose.
        leftLegOriginalPosition = cameleon.CurrentSprite.transform.GetChild(2).localPosition;
        rightLegOriginalPosition = cameleon.CurrentSprite.transform.GetChild(3).localPosition;

        putQ();
    }

    void CellClicked(GameObject target, MouseEventType type)
    {
        if (!canClick)
        {
            return;
        }

        if (type == MouseEventType.PRESSED)
        {
            // Cell names are split on underscores and parts 1 and 2 are read as row and column; a
            // name without two numeric parts makes int.Parse throw.
            var targetCoords = target.name.Split('_');

            int nextX = int.Parse(targetCoords[1]);
            int nextY = int.Parse(targetCoords[2]);

            // Rejects any cell more than one step away on either axis; a diagonal neighbour still
            // passes this test.
            if (cameleonXCoord - nextX > 1 || cameleonXCoord - nextX < -1 || cameleonYCoord - nextY > 1 || cameleonYCoord - nextY < -1)
            {
                return;
            }

            // The direction is tested in the order down, right, up, left, so from (2,2) a click on
            // (3,3) moves down and a click on (1,3) moves right; a click on the chameleon's own
            // cell matches no branch.
            if (nextX > cameleonXCoord)
            {
                GoDown();
            }else if (nextY > cameleonYCoord)
            {
                GoRight();
            }else if (nextX < cameleonXCoord)
            {
                GoUp();
            }else if (nextY < cameleonYCoord)
            {
                GoLeft();
            }
        }
    }

    void CameleonTriggerEntered(ColliderEventSystem eventTarget, Collider2D other)
    {
        // A bucket recolours the chameleon: its sprite index becomes the bucket's index plus one,
        // so a bucket at index 2 gives sprite 3, which lets it pass electric fields whose index is
        // 3.
        if(other.name.Contains("bucket"))
        {
            if(DoSound != null)
            {
                DoSound(2);
            }

            // The animator is stopped and the legs reset before the sprite is swapped, then the
            // animator of the new sprite is started.
            cameleon.CurrentSprite.GetComponent<Animator>().enabled = false;

            cameleon.CurrentSprite.transform.GetChild(2).localPosition = leftLegOriginalPosition;
            cameleon.CurrentSprite.transform.GetChild(3).localPosition = rightLegOriginalPosition;

            cameleon.setCurrentSpriteIndex(other.gameObject.GetComponent<SimpleSpriteSequence>().CurrentSpriteIndex + 1);

            cameleon.CurrentSprite.GetComponent<Animator>().enabled = true;

            Destroy(other.gameObject);
        }
        else if (other.name.Contains("electric"))
        {
            // A field the chameleon was let into is switched off: index 0 makes the Go checks
            // ignore it, its collider stops further triggers, and the chameleon drops back to
            // sprite 0.
            other.gameObject.GetComponent<SimpleSpriteSequence>().setCurrentSpriteIndex(0);
            other.gameObject.GetComponent<BoxCollider2D>().enabled = false;
            cameleon.CurrentSprite.GetComponent<Animator>().enabled = false;

            cameleon.CurrentSprite.transform.GetChild(2).localPosition = leftLegOriginalPosition;
            cameleon.CurrentSprite.transform.GetChild(3).localPosition = rightLegOriginalPosition;

            cameleon.setCurrentSpriteIndex(0);

            cameleon.CurrentSprite.GetComponent<Animator>().enabled = true;
        }
        else if(other.name.Contains("Popcorn"))
        {
            if (DoSound != null)
            {
                DoSound(1);
            }

            Instantiate(popcornEffectPrefab, other.transform.position, Quaternion.identity);
            Destroy(other.gameObject);

            // The level ends once this count reaches the length of popcorns, so that array must
            // hold every popcorn object in the level.
            popcornCollected++;

            if (popcornCollected >= popcorns.Length)
            {
                canClick = false;
                // Input is blocked at once, and ChangeLevel reports LevelDone(0) two seconds
                // later.
                Invoke("ChangeLevel", 2);
            }
        }
    }

    void ChangeLevel()
    {
        if(LevelDone != null)
        {
            LevelDone(0);
        }
    }

    void keyboard_KeyBoardEvent(KeyboardEventType keyboardEventType, KeyCode keyCode)
    {
        if(!canClick)
        {
            return;
        }
        // Only presses move the chameleon; any other keyboard event type falls through the switch.
        switch(keyboardEventType)
        {
            case KeyboardEventType.PRESSED:
                if (keyCode == KeyCode.LeftArrow)
                {
                    GoLeft();
                }
                else if(keyCode == KeyCode.RightArrow)
                {
                    GoRight();
                }
                else if (keyCode == KeyCode.UpArrow)
                {
                    GoUp();
                }
                else if (keyCode == KeyCode.DownArrow)
                {
                    GoDown();
                }
                break;
        }
    }

    /// <summary>
    /// Steps to the row above. A neighbour whose own sprite index is 0 cannot be entered. If the
    /// neighbour has a third child named as electric, with a non-zero index unlike the chameleon's,
    /// no step is taken: input stops, sound 0 is requested, the chameleon is hidden, and the end of
    /// the field effect reports LevelDone(1). GoRight, GoDown and GoLeft repeat these steps for
    /// their own neighbour.
    /// </summary>
    void GoUp()
    {
        if (isMoving)
        {
            return;
        }

        if (cameleonXCoord > 0)
        {
            if(grid[cameleonXCoord - 1][cameleonYCoord].GetComponent<SimpleSpriteSequence>().CurrentSpriteIndex == 0)
            {
                return;
            }

            if(grid[cameleonXCoord - 1][cameleonYCoord].transform.childCount > 2)
            {
                var child = grid[cameleonXCoord - 1][cameleonYCoord].transform.GetChild(2).gameObject.GetComponent<SimpleSpriteSequence>();

                if(child.name.Contains("electric") && child.CurrentSpriteIndex > 0 && child.CurrentSpriteIndex != cameleon.CurrentSpriteIndex)
                {
                    canClick = false;

                    if(DoSound != null)
                    {
                        DoSound(0);
                    }

                    cameleon.gameObject.SetActive(false);
                    var fieldEffect = Instantiate(fieldEffectPrefab,cameleon.transform.position , Quaternion.identity);

                    fieldEffect.ParticleSystemDone += BadEffectDone;
                    
                    return;
                }
            }

            cameleonXCoord--;

            // When continuing in the same direction the current offset is kept; on a turn the
            // chameleon first snaps to its old cell's centre. Assigning the parent property keeps
            // the world position, so the tween starts from where it stands.
            if(cameleonTransform.rotation.eulerAngles.z != 180)
            {
                cameleonTransform.localPosition = Vector3.zero;
            }
            cameleonTransform.parent = grid[cameleonXCoord][cameleonYCoord].transform;
            // Rotation is rebuilt from identity on every step: up 180, right 90, down 0 and left
            // 270 degrees, the same values the turn checks compare against.
            cameleonTransform.rotation = Quaternion.identity;
            cameleonTransform.Rotate(new Vector3(0, 0, 180));

            cameleon.CurrentSprite.GetComponent<Animator>().enabled = true;

            // Moves to the offset point in the new cell over moveSpeed seconds; on completion
            // CheckMove clears isMoving and stops the walk animation.
            cameleonTransform.DOLocalMove(new Vector3(0, -1 * cameleonPositionFix, 0), moveSpeed).SetEase(Ease.Linear).OnComplete(() =>
            {
                CheckMove();
            });

            isMoving = true;
        }
    }

    /// <summary>
    /// Runs when the death particle effect has finished, and reports the failed attempt as
    /// LevelDone(1).
    /// </summary>
    void BadEffectDone(ParticleSystemEvent target)
    {
        if(LevelDone != null)
        {
            LevelDone(1);
        }
    }

    void GoRight()
    {
        if (isMoving)
        {
            return;
        }

        // Column bound: a right neighbour exists only below grid.cols - 1.
        if (cameleonYCoord < grid.cols - 1)
        {
            if (grid[cameleonXCoord][cameleonYCoord + 1].GetComponent<SimpleSpriteSequence>().CurrentSpriteIndex == 0)
            {
                return;
            }

            if (grid[cameleonXCoord][cameleonYCoord + 1].transform.childCount > 2)
            {
                var child = grid[cameleonXCoord][cameleonYCoord + 1].transform.GetChild(2).gameObject.GetComponent<SimpleSpriteSequence>();

                if (child.name.Contains("electric") && child.CurrentSpriteIndex > 0 && child.CurrentSpriteIndex != cameleon.CurrentSpriteIndex)
                {
                    canClick = false;

                    if (DoSound != null)
                    {
                        DoSound(0);
                    }

                    cameleon.gameObject.SetActive(false);
                    var fieldEffect = Instantiate(fieldEffectPrefab, cameleon.transform.position, Quaternion.identity);

                    fieldEffect.ParticleSystemDone += BadEffectDone;

                    return;
                }
            }

            cameleonYCoord++;

            if(cameleonTransform.rotation.eulerAngles.z != 90)
            {
                cameleonTransform.localPosition = Vector3.zero;
            }
            cameleonTransform.parent = grid[cameleonXCoord][cameleonYCoord].transform;
            cameleonTransform.rotation = Quaternion.identity;
            cameleonTransform.Rotate(new Vector3(0, 0, 90));

            cameleon.CurrentSprite.GetComponent<Animator>().enabled = true;

            cameleonTransform.DOLocalMove(new Vector3(-1 * cameleonPositionFix, 0, 0), moveSpeed).SetEase(Ease.Linear).OnComplete(() =>
            {
                CheckMove();
            });

            isMoving = true;
        }
    }

    void GoDown()
    {
        if (isMoving)
        {
            return;
        }

        // Row bound: a lower neighbour exists only below grid.rows - 1.
        if (cameleonXCoord < grid.rows - 1)
        {
            if (grid[cameleonXCoord + 1][cameleonYCoord].GetComponent<SimpleSpriteSequence>().CurrentSpriteIndex == 0)
            {
                return;
            }

            if (grid[cameleonXCoord + 1][cameleonYCoord].transform.childCount > 2)
            {
                var child = grid[cameleonXCoord + 1][cameleonYCoord].transform.GetChild(2).gameObject.GetComponent<SimpleSpriteSequence>();

                if (child.name.Contains("electric") && child.CurrentSpriteIndex > 0 && child.CurrentSpriteIndex != cameleon.CurrentSpriteIndex)
                {
                    canClick = false;

                    if (DoSound != null)
                    {
                        DoSound(0);
                    }

                    cameleon.gameObject.SetActive(false);
                    var fieldEffect = Instantiate(fieldEffectPrefab, cameleon.transform.position, Quaternion.identity);

                    fieldEffect.ParticleSystemDone += BadEffectDone;

                    return;
                }
            }

            cameleonXCoord++;

            // Down uses rotation 0, so resetting to identity is enough and no Rotate call follows.
            if(cameleonTransform.rotation.eulerAngles.z != 0)
            {
                cameleonTransform.localPosition = Vector3.zero;
            }
            cameleonTransform.parent = grid[cameleonXCoord][cameleonYCoord].transform;
            cameleonTransform.rotation = Quaternion.identity;

            cameleon.CurrentSprite.GetComponent<Animator>().enabled = true;

            cameleonTransform.DOLocalMove(new Vector3(0, 1 * cameleonPositionFix, 0), moveSpeed).SetEase(Ease.Linear).OnComplete(() =>
            {
                CheckMove();
            });

            isMoving = true;
        }
    }

    void GoLeft()
    {
        if (isMoving)
        {
            return;
        }

        if (cameleonYCoord > 0)
        {
            if (grid[cameleonXCoord][cameleonYCoord - 1].GetComponent<SimpleSpriteSequence>().CurrentSpriteIndex == 0)
            {
                return;
            }

            if (grid[cameleonXCoord][cameleonYCoord - 1].transform.childCount > 2)
            {
                var child = grid[cameleonXCoord][cameleonYCoord - 1].transform.GetChild(2).gameObject.GetComponent<SimpleSpriteSequence>();

                if (child.name.Contains("electric") && child.CurrentSpriteIndex > 0 && child.CurrentSpriteIndex != cameleon.CurrentSpriteIndex)
                {
                    canClick = false;

                    if (DoSound != null)
                    {
                        DoSound(0);
                    }

                    cameleon.gameObject.SetActive(false);
                    var fieldEffect = Instantiate(fieldEffectPrefab, cameleon.transform.position, Quaternion.identity);

                    fieldEffect.ParticleSystemDone += BadEffectDone;

                    return;
                }
            }

            cameleonYCoord--;

            if(cameleonTransform.rotation.eulerAngles.z != 270)
            {
                cameleonTransform.localPosition = Vector3.zero;
            }

            cameleonTransform.parent = grid[cameleonXCoord][cameleonYCoord].transform;
            cameleonTransform.rotation = Quaternion.identity;
            cameleonTransform.Rotate(new Vector3(0, 0, 270));

            cameleon.CurrentSprite.GetComponent<Animator>().enabled = true;

            cameleonTransform.DOLocalMove(new Vector3(cameleonPositionFix, 0, 0), moveSpeed).SetEase(Ease.Linear).OnComplete(() =>
            {
                CheckMove();
            });

            isMoving = true;
        }
    }

    /// <summary>
    /// Ends a step: allows the next move and puts the legs back in their rest pose.
    /// </summary>
    void CheckMove()
    {
        isMoving = false;

        cameleon.CurrentSprite.GetComponent<Animator>().enabled = false;

        cameleon.CurrentSprite.transform.GetChild(2).localPosition = leftLegOriginalPosition;
        cameleon.CurrentSprite.transform.GetChild(3).localPosition = rightLegOriginalPosition;
    }

    /// <summary>
    /// Reads the starting row and column from the name of the chameleon's parent cell, places it at
    /// the same offset a downward step ends on, then enables input.
    /// </summary>
    void putQ()
    {
        var coords = cameleonTransform.parent.name.Split('_');

        cameleonXCoord = int.Parse(coords[1]);
        cameleonYCoord = int.Parse(coords[2]);

        cameleonTransform.localPosition = new Vector3(0, cameleonPositionFix, 0);

        canClick = true;
    }

    private void OnDestroy()
    {
        // The handler is removed so that later key events do not reach this destroyed level.
        keyboard.KeyBoardEvent -= keyboard_KeyBoardEvent;
    }
}
