/*
 * Lets the player draw a line from the stick by holding a mouse button. The stroke becomes a
 * LineRenderer with an edge trigger collider on a kinematic child object named lineHolder plus a
 * counter. Trigger events from the stick, the fish and each water object drive the level: once
 * both the stick and fish triggers have fired, the level is complete. Water objects whose name
 * contains good reward the line, and any other water object destroys it. Results and sound codes
 * go out through CameleonTongueLevelDone and DoSound.
 */
using System.Collections.Generic;
using UnityEngine;
using EduUtils.Events;
using EduUtils.Visual;
using DG.Tweening;

public class CameleonTongue : MonoBehaviour
{
    public event UnityEngine.Events.UnityAction<int> CameleonTongueLevelDone;
    public event UnityEngine.Events.UnityAction<int> DoSound;

    public ParticleSystemCleaner goodEffectPrefab;
    public ParticleSystemCleaner smileyEffectPrefab;
    public StickController stickController;

    public GameObject stick;
    public SimpleSpriteSequence fish;
    public GameObject[] waterObjects;
    public LineRenderer lineRenderer;
    public Color lineColor;
    public List<Vector2> colliderPoints;
    public List<Vector3> pointsList;
    public bool canClick;
    /// <summary>
    /// cannotDraw is set once the level is won and stops all drawing; justCreated marks that the
    /// next press starts a new stroke, and drawing records that a point has been added.
    /// </summary>
    bool cannotDraw;

    bool justCreated = true;
    bool doneLine;
    bool drawing;
    int lineCount;

    LineRenderer line;
    /// <summary>
    /// These flags are set by the stick and fish trigger handlers; DestroyLine clears both, so a
    /// replacement line must reach both again.
    /// </summary>
    bool stickEntered;
    bool fishEntered;
    EdgeCollider2D edgeCollider;
    Vector3 mousePos;

    void Start()
    {
        stick.GetOrAddComponent<ColliderEventSystem>().TriggerEntered += StickTriggerEntered;
        fish.gameObject.GetOrAddComponent<ColliderEventSystem>().TriggerEntered += FishTriggerEntered;

        foreach (GameObject waterObject in waterObjects)
        {
            if (waterObject != null)
            {
                waterObject.GetOrAddComponent<ColliderEventSystem>().TriggerEntered += WaterObjectTriggerEntered;
            }
        }
        putQ();
    }

    void putQ()
    {
    }

    /// <summary>
    /// Ignored while no line exists. Each water object reacts once, because its handler is removed
    /// and the object is destroyed; good objects send sound code 2, and all others send 0 and also
    /// remove the line.
    /// </summary>
    void WaterObjectTriggerEntered(ColliderEventSystem eventTarget, Collider2D other)
    {
        if (line == null)
            return;

        if (other.name.Contains("lineHolder"))
        {
            eventTarget.gameObject.GetComponent<ColliderEventSystem>().TriggerEntered -= WaterObjectTriggerEntered;
            if (eventTarget.name.Contains("good"))
            {
                if (DoSound != null)
                {
                    DoSound(2);
                }

                Instantiate(goodEffectPrefab, eventTarget.transform.position, Quaternion.identity);
            }
            else
            {
                if (DoSound != null)
                {
                    DoSound(0);
                }

                DestroyLine();
            }
            Destroy(eventTarget.gameObject);
        }
    }

    /// <summary>
    /// Either trigger may fire first; whichever handler finds the other flag already set ends the
    /// level with sound code 1 and a smiley effect one unit above the fish.
    /// </summary>
    void FishTriggerEntered(ColliderEventSystem eventTarget, Collider2D other)
    {
        fishEntered = true;
        if (stickEntered)
        {
            if (DoSound != null)
            {
                DoSound(1);
            }

            Debug.Log("Sun reached flower");
            Instantiate(smileyEffectPrefab, new Vector3(fish.transform.position.x, fish.transform.position.y + 1f, 0), Quaternion.identity);
            cannotDraw = true;
            if (CameleonTongueLevelDone != null)
                CameleonTongueLevelDone(1);
        }
    }

    void StickTriggerEntered(ColliderEventSystem eventTarget, Collider2D other)
    {
        stickEntered = true;
        if (fishEntered == true)
        {
            Debug.Log("Sun reached flower");
            if (DoSound != null)
            {
                DoSound(1);
            }

            Instantiate(smileyEffectPrefab, new Vector3(fish.transform.position.x, fish.transform.position.y + 1f, 0), Quaternion.identity);
            cannotDraw = true;
            if (CameleonTongueLevelDone != null)
                CameleonTongueLevelDone(1);

        }
    }

    /// <summary>
    /// While a button is held, a new stroke starts only if the pointer is over the stick; releasing
    /// after drawing sets justCreated, so the next press replaces the line.
    /// </summary>
    void Update()
    {
        if (cannotDraw)
            return;

        if (doneLine)
            return;

        if (Input.GetMouseButton(0) || Input.GetMouseButton(1))
        {
            if (justCreated == true)
            {
                if (stickController.mouseIsOnSun == false)
                {
                    return;
                }
                justCreated = false;
                GameObject lineHolder = new GameObject();
                lineHolder.name = "lineHolder" + (lineCount++);
                lineHolder.transform.parent = gameObject.transform;
                lineHolder.transform.position = Vector3.zero;
                // A kinematic Rigidbody2D lets the edge collider raise trigger events without
                // being moved by physics.
                Rigidbody2D rig = lineHolder.AddComponent<Rigidbody2D>();
                rig.isKinematic = true;
                if (line != null)
                {
                    DestroyLine();
                }

                line = lineHolder.AddComponent<LineRenderer>();
                line.material = new Material(Shader.Find("Sprites/Default"));
                line.sortingLayerName = "Foreground1";
                line.sortingOrder = 1;

                line.positionCount = 0;
                line.startWidth = 0.2f;
                line.endWidth = 0.2f;
                line.startColor = lineColor;
                line.endColor = lineColor;
                line.useWorldSpace = true;
                pointsList = new List<Vector3>();

                colliderPoints = new List<Vector2>();
                edgeCollider = null;
            }

            mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            mousePos.z = 0;

            // Points closer than 0.3 world units to the previous one are skipped, which limits the
            // point count while dragging.
            if (pointsList.Count >= 1 && Vector3.Distance(pointsList[pointsList.Count - 1], mousePos) < 0.3f)
            {
                return;
            }

            if (!pointsList.Contains(mousePos))
            {
                drawing = true;

                pointsList.Add(mousePos);

                colliderPoints.Add(new Vector2(mousePos.x, mousePos.y));
                // The collider is added once three points exist, and it then gets the full point
                // list on each new point.
                if (colliderPoints.Count > 2)
                {
                    if (line == null)
                    {
                        return;
                    }

                    if (edgeCollider == null)
                        edgeCollider = line.gameObject.AddComponent<EdgeCollider2D>();
                    edgeCollider.points = colliderPoints.ToArray();
                    edgeCollider.isTrigger = true;
                }

                // Positions are appended one at a time; positionCount grows first so that
                // SetPosition has a slot for the new last point.
                line.positionCount = pointsList.Count;
                line.SetPosition(pointsList.Count - 1, pointsList[pointsList.Count - 1]);
            }

        }
        else
        {
            if (drawing)
                justCreated = true;
        }
    }

    /// <summary>
    /// Releases the line's material and object and clears the stick and fish flags, so completion
    /// needs the next line to touch both again.
    /// </summary>
    void DestroyLine()
    {
        Destroy(line.material);
        Destroy(line.gameObject);
        line = null;
        stickEntered = false;
        fishEntered = false;
    }

    /// <summary>
    /// Frees the material made for the current line and unsubscribes from the water objects that
    /// still exist.
    /// </summary>
    void OnDestroy()
    {
        if (line != null)
        {
            Destroy(line.material);
        }
        foreach (GameObject waterObject in waterObjects)
        {
            if (waterObject != null)
            {
                waterObject.GetComponent<ColliderEventSystem>().TriggerEntered -= WaterObjectTriggerEntered;
            }
        }
    }
}
