/*
 * Runs one reel column: it fills the column with four themed symbol objects, passes its speed to
 * them while spinning, and on stop snaps them to fixed rows. A symbol that falls below
 * destroyPosition is replaced through GenerateObjectWhenDestroyObject, so objectList keeps four
 * entries. SlotMachine sets reelSpeed and currentReelNumber before InitializeObjects, then drives
 * each spin through SpinReel and isStop.
 */
using UnityEngine;
using System.Collections.Generic;

public class Reel : MonoBehaviour
{

    public Transform[] reelObjects;
    public float reelSpeed;
    public int currentReelNumber;
    public bool isStop;

    private Vector3 destroyPosition;
    private Vector3 initPosition;
    private float objectSpace;
    private float stopSpeed;
    private int objectNo;
    private string imgPath;
    public List<GameObject> objectList = new List<GameObject>();
    
    void Awake()
    {
        // objectSpace is the vertical distance between neighbouring symbols; stopSpeed is both the
        // braking step per frame and the speed at which the reel counts as stopped.
        objectSpace = 2.7f;
        stopSpeed = 0.25f;
    }
    
    void InitVariables()
    {
        // Symbols spawn one space above the reel's position and are removed three spaces below it,
        // a span of four spaces for four symbols.
        initPosition = transform.position;
        initPosition.y += objectSpace;
        initPosition.z = transform.position.z;

        destroyPosition = transform.position;
        destroyPosition.y -= (objectSpace * 3f);
    }
    
    void Update()
    {
        // Braking drops the speed by stopSpeed each frame and pushes it to the symbols. Example:
        // 0.75 becomes 0.5, then 0.25, which meets the stop test on that same frame.
        if (isStop && reelSpeed >= stopSpeed)
        {
            if (reelSpeed >= stopSpeed)
            {                
                reelSpeed -= stopSpeed;
            }

            StopReel();
        }
        
        if (reelSpeed <= stopSpeed && isStop)
        {
            // Snapping by list order puts the symbols on exact rows, whatever fraction of a step
            // they had moved.
            AdjustReelObjectPosition();
            SoundManager.instance.PlayStopReelSound();
            isStop = false;
        }
    }

    public void InitializeObjects()
    {
        InitVariables();
        imgPath = "Theme" + GLOBAL.selectedTheme + "/ReelObjects/";
        Vector3 ObjPostion = initPosition;
        for (int i = 0; i < 4; i++)
        {            
            CreateObject(ObjPostion, false);            
            ObjPostion.y -= objectSpace;           
        }
    }

    public void GenerateObjectWhenDestroyObject(GameObject obj)
    {
        // The replacement is spawned already moving, at the top, and added to the end of the list.
        objectList.Remove(obj);
        CreateObject(initPosition, true);        
    }

    void CreateObject(Vector3 objPosition, bool isMoving)
    {
        objectNo = getObjectNumberForReel();
        GameObject tempObj = (GameObject)Instantiate(reelObjects[objectNo].gameObject, objPosition, Quaternion.identity);
        tempObj.transform.parent = transform;
        // The drawn index selects a prefab; its sprite is then swapped for the one of the same
        // name in the theme's ReelObjects folder.
        Sprite sp = Resources.Load(imgPath + "" + tempObj.GetComponent<SpriteRenderer>().sprite.name, typeof(Sprite)) as Sprite;
        tempObj.GetComponent<SpriteRenderer>().sprite = sp;
        tempObj.transform.GetComponent<ReelObject>().isSpin = isMoving;
        // New symbols take the reel's current speed, so one spawned while braking starts at the
        // slower speed.
        tempObj.transform.GetComponent<ReelObject>().objectSpeed = reelSpeed;
        tempObj.transform.GetComponent<ReelObject>().objectType = objectNo;
        tempObj.transform.GetComponent<ReelObject>().objDestroyPosition = destroyPosition;
        objectList.Add(tempObj);
    }
   
    private int getObjectNumberForReel()
    {
        // Draws repeat until a symbol passes every rule below.
        while (true)
        {
            int obj;

            if (Random.Range(0, 2) == 1)
            {
                // Random.Range on integers excludes the maximum: with 12 symbols this branch draws
                // 3 to 11 and the other 0 to 9.
                obj = Random.Range((reelObjects.Length / 4), reelObjects.Length);
            }
            else
            {
                obj = Random.Range(0, (reelObjects.Length - 2));
            }

            // The wild matches any symbol in SlotMachine. It never lands on reels 1 and 5.
            if (obj == (int)CONSTANT.OBJECT_TYPE.WILD && (currentReelNumber == 1  || currentReelNumber == 5))
            {
                continue;
            }

            // On the middle reels, a random modulo test sometimes forces a wild, if the reel holds none yet.
            if (obj != (int)CONSTANT.OBJECT_TYPE.WILD && obj % Random.Range(2, 6) == currentReelNumber && currentReelNumber != 1 && currentReelNumber != 5 && !IsReelContainsPower((int)CONSTANT.OBJECT_TYPE.WILD))
            {
                return (int)CONSTANT.OBJECT_TYPE.WILD;
            }

            // A power symbol (the wild or above) is rejected if this reel already shows one, so each
            // reel holds at most one of each.
            if ((obj >= (int)CONSTANT.OBJECT_TYPE.WILD) && IsReelContainsPower(obj))
            {
                continue;
            }
        
            return obj;
        }
    }
    
    bool IsReelContainsPower(int objectNo)
    {
        foreach (GameObject gameObj in objectList)
        {
            if (gameObj.GetComponent<ReelObject>().objectType == objectNo)
            {
                return true;
            }
        }
        
        return false;        
    }

    public void SpinReel()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            // Works on the reel's children, the symbols parented in CreateObject.
            transform.GetChild(i).transform.GetComponent<ReelObject>().objectSpeed = reelSpeed;
            transform.GetChild(i).transform.GetComponent<ReelObject>().isSpin = true;
        }
    }
    
    public void StopReel()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).transform.GetComponent<ReelObject>().objectSpeed = reelSpeed;
        }
    }
    
    void AdjustReelObjectPosition()
    {
        Vector3 objPosition = initPosition;
        objPosition.z = transform.position.z;
        // Starts at the lowest row and steps up, so list entry 0 ends lowest and entry 3 at the
        // spawn height; SlotMachine reads rows in this order.
        objPosition.y -= (objectSpace * 3f);
        foreach (GameObject obj in objectList)
        {
            obj.transform.position = objPosition;
            obj.transform.GetComponent<ReelObject>().isSpin = false;            
            objPosition.y += objectSpace;
        }
    }
}
