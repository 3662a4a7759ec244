/*
 * Static helpers in three groups: launch velocities for a ball, comma-separated save strings for
 * game objects, and easing curves. The velocity helpers read gravity from Physics.gravity or a
 * passed vector, and the physics step from Time.fixedDeltaTime. Each XToString writes its fields
 * in the same order that the matching StringToX reads them back by index, so the two must change
 * together. Floats are written and parsed with CultureInfo.InvariantCulture, so a locale that uses
 * a decimal comma cannot split one float into two fields. The easing functions share the signature
 * (t time, b start value, c change, d duration): t = 0 gives b and t = d gives b + c.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Globalization;

public static class GlobalHelper {

    //http://answers.unity3d.com/questions/428587/how-can-i-use-motion-to-shoot-a-ball-to-a-goal.html
    public static Vector3 findInitialVelocity(Vector3 startPosition, Vector3 finalPosition, float maxHeightOffset = 0.1f, float rangeOffset = 0.01f) {

        // The velocity rises to an apex maxHeightOffset above the target's height and falls onto
        // the target. The vertical part comes from v = sqrt(2·g·h). The horizontal speed is the
        // range divided by the time up to the apex plus the time down from it. Gravity is expected
        // to be negative. If the apex is below the start, the square root gets a negative argument
        // and the result is NaN.
        Vector3 lVelocity = new Vector3();

        Vector3 disp = new Vector3(finalPosition.x, 0, finalPosition.z) - new Vector3(startPosition.x, 0, startPosition.z); // Calculate displacement of ball (this is the same calculation as the pythagorean theorem, you can just call .magnitude later to get the distance
        float range = disp.magnitude; // Get distance
        range += rangeOffset; // Add a tiny bit to the range to make sure the ball makes the goal, not only hits the edge.

        Vector3 dirXZ = disp.normalized; // Get a normalized vector (vector with magnitude 1,for use in calculations) of the displacement.

        // Example: start y 0, target y 1 and offset 0.1 give an apex at 1.1.
        float maxHeight = finalPosition.y + maxHeightOffset;
        // Continuing the example with g = -9.81: sqrt(2 · 9.81 · 1.1) ≈ 4.65 units/s upward.
        lVelocity.y = Mathf.Sqrt(-2 * Physics.gravity.y * (maxHeight - startPosition.y));

        // Rise time is sqrt(2·1.1/9.81) ≈ 0.474 s and fall time from 0.1 above the target is ≈
        // 0.143 s, about 0.617 s in total.
        float time1 = Mathf.Sqrt(-2 * (maxHeight - startPosition.y) / Physics.gravity.y);
        float time2 = Mathf.Sqrt(-2 * (maxHeight - finalPosition.y) / Physics.gravity.y);
        float timestorage = time1 + time2;
        // Horizontal speed stays constant for the whole flight, so a range of 5 gives ≈ 8.1
        // units/s.
        float velocityXZ = range / (timestorage);

        // If start and target share x and z, disp.normalized is zero and the horizontal velocity
        // is zero.
        lVelocity.x = velocityXZ * dirXZ.x;
        lVelocity.z = velocityXZ * dirXZ.z;

        return lVelocity;

    }


    /// <summary>
    /// Same computation as findInitialVelocity, with a warning log of displacement, range and
    /// direction added.
    /// </summary>
    public static Vector3 findInitialVelocity2(Vector3 startPosition, Vector3 finalPosition, float maxHeightOffset = 0.1f, float rangeOffset = 0.01f) {

        Vector3 lVelocity = new Vector3();

        Vector3 disp = new Vector3(finalPosition.x, 0, finalPosition.z) - new Vector3(startPosition.x, 0, startPosition.z); // Calculate displacement of ball (this is the same calculation as the pythagorean theorem, you can just call .magnitude later to get the distance
        float range = disp.magnitude; // Get distance
        range += rangeOffset; // Add a tiny bit to the range to make sure the ball makes the goal, not only hits the edge.

        Vector3 dirXZ = disp.normalized; // Get a normalized vector (vector with magnitude 1,for use in calculations) of the displacement.

        Debug.LogWarning("dir: " + disp + ", range:" + range + ", normalized direction: " + dirXZ);

        float maxHeight = finalPosition.y + maxHeightOffset;
        lVelocity.y = Mathf.Sqrt(-2 * Physics.gravity.y * (maxHeight - startPosition.y));

        float time1 = Mathf.Sqrt(-2 * (maxHeight - startPosition.y) / Physics.gravity.y);
        float time2 = Mathf.Sqrt(-2 * (maxHeight - finalPosition.y) / Physics.gravity.y);
        float timestorage = time1 + time2;
        float velocityXZ = range / (timestorage);

        lVelocity.x = velocityXZ * dirXZ.x;
        lVelocity.z = velocityXZ * dirXZ.z;

        return lVelocity;

    }


    /// <summary>
    /// Works in fixed physics steps rather than continuous time. The velocity is chosen so that,
    /// stepping with the given gravity, the ball reaches the target after lob/2 seconds' worth of
    /// steps.
    /// </summary>
    public static Vector3 GetTrajectoryVelocity(Vector3 startingPosition, Vector3 targetPosition, float lob, Vector3 gravity) {
        float timestep = Time.fixedDeltaTime;
        // Number of physics steps in one second, for example 50 when the step is 0.02.
        float timeTotal = Mathf.Ceil(1.0f / timestep);

        // Aims half a unit above the given target.
        targetPosition.y += 0.5f;

        // Step count to arrival. Example: lob 1 with 50 steps per second gives 25 steps, i.e. 0.5
        // s.
        float timeYApex = lob / 2 * timeTotal;
        Vector3 gravityMember = timestep * timestep * gravity;
        Vector3 vectorToSubtract = targetPosition;
        Vector3 vectorToNegate = startingPosition;
        // Per-step displacement is (target − start), corrected for gravity summed over n steps.
        // That sum is 1+2+…+n = (n²+n)/2 increments of g·dt², and the corrected displacement is
        // divided by n.
        Vector3 velocity = ((vectorToNegate + (timeYApex * timeYApex + timeYApex) * gravityMember / 2 - vectorToSubtract) * -1) / timeYApex; // velocity to apply on de ball for reach the target

        // Converts units per step into units per second.
        velocity /= timestep;

        targetPosition.y -= 0.5f;

        return velocity;
    }


    /// <summary>
    /// Each call adds a new 0.1-unit cube at pos. The cube is not kept or destroyed here.
    /// </summary>
    public static void CreateMarker(Vector3 pos) {

        GameObject cube = GameObject.CreatePrimitive(PrimitiveType.Cube);
        cube.transform.localScale = new Vector3(.1f, .1f, .1f);
        cube.transform.localPosition = pos;

    }


    public static string ConvertFlotToTime(float time) {

        // Only the Hours component is shown, so whole days drop out: 90000 s is 1 day 1 h and
        // prints as 01h:00m:00s.
        System.TimeSpan t = System.TimeSpan.FromSeconds(time);
        return string.Format("{0:D2}h:{1:D2}m:{2:D2}s", t.Hours, t.Minutes, t.Seconds);
    }


    public static float NormalizeValue(float value, float min, float max) {
        // Maps min to 0 and max to 1 without clamping: 15 in 10..20 gives 0.5 and 25 gives 1.5.
        // When min equals max, the float division yields infinity or NaN.
        return (value - min) / (max - min);
    }

    /// <summary>
    /// Multiplies local scales up the parent chain recursively, one component at a time. Example: a
    /// child scaled 2 under a parent scaled 0.5 gives 1.
    /// </summary>
    public static Vector3 GetWorldScale(Transform _transform)
    {
        Vector3 _worldScale = _transform.localScale;
        Vector3 _parentScale = new Vector3(1, 1, 1);

        if (_transform.parent != null)
        {
            _parentScale = GetWorldScale(_transform.parent);
        }

        _worldScale.x *= _parentScale.x;
        _worldScale.y *= _parentScale.y;
        _worldScale.z *= _parentScale.z;

        return _worldScale;
    }


    /// <summary>
    /// Writes 35 comma-separated fields in a fixed order. Index 23 onward (triesLeft through name)
    /// is the progress section that StringToLevel reads back.
    /// </summary>
    public static string LevelToString(Level l) {

        if (l == null) {
            Debug.LogWarning("Level was null!");
            return string.Empty;
        }

        string editVal = string.Empty;

        // Concatenating mainText with string.Empty turns a null into "", and its commas become ';'
        // so it stays a single field. coolDownTimePoint and the bools use default ToString, which
        // matches the default-culture parsing in StringToLevel.
        editVal += l.levelType + "," + l.GetID() + "," + (l.mainText + string.Empty).Replace(",", ";") + "," + l.maxPlayTime.ToString(CultureInfo.InvariantCulture) + "," + l.coolDownTime.ToString(CultureInfo.InvariantCulture) + "," + l.requiredPoints + "," + l.costToUnlockPremium + "," + l.costToUnlockWater + "," + l.rewardID + "," + l.rewardCount + "," + l.texturePath + "," + l.maxShots + "," + l.pointsForGold + "," + l.pointsForSilver + "," + l.pointsForBronze + "," + l.shieldTurnTime.ToString(CultureInfo.InvariantCulture) + "," + l.tries + "," + l.challengeGoldRewardID + "," + l.challengeGoldRewardCount + "," + l.challengeSilverRewardID + "," + l.challengeSilverRewardCount + "," + l.challengeBronzeRewardID + "," + l.challengeBronzeRewardCount + "," + l.triesLeft + "," + l.playedSeconds.ToString(CultureInfo.InvariantCulture) + "," + l.playedTotalSeconds.ToString(CultureInfo.InvariantCulture) + "," + l.scoreGoals + "," + l.scoreSaves + "," + l.scoreTrophies + "," + l.progresPercent.ToString(CultureInfo.InvariantCulture) + "," + l.group + "," + l.coolDownTimePoint + "," + l.isLockedByTime + "," + l.isLockedByPoints + "," + l.name;

        return editVal;

    }

    /// <summary>
    /// Restores only the progress fields (indices 23–29 and 31–33) onto an existing Level, so level
    /// settings come from the object already loaded. A null level is logged and returned as null.
    /// </summary>
    public static Level StringToLevel(ref Level l, string s) {

        string[] savedState = s.Split(',');

        if (l == null) {
            Debug.LogError("given level is NULL! it should be already initialized from the XML, check the initialization functions.");

        } else {

            l.triesLeft = int.Parse(savedState[23]);
            l.playedSeconds = float.Parse(savedState[24], CultureInfo.InvariantCulture);
            l.playedTotalSeconds = float.Parse(savedState[25], CultureInfo.InvariantCulture);
            l.scoreGoals = int.Parse(savedState[26]);
            l.scoreSaves = int.Parse(savedState[27]);
            l.scoreTrophies = int.Parse(savedState[28]);
            l.progresPercent = float.Parse(savedState[29], CultureInfo.InvariantCulture);
            // DateTime.Parse uses the current culture, the same one the default ToString used when
            // saving.
            l.coolDownTimePoint = System.DateTime.Parse(savedState[31]);
            l.isLockedByTime = bool.Parse(savedState[32]);
            l.isLockedByPoints = bool.Parse(savedState[33]);
        }
      
        return l;

    }


    /// <summary>
    /// Writes nine fields in the order StringToBall reads them.
    /// </summary>
    public static string BallToString(Ball b) {

        string editVal = string.Empty;

        editVal += b.GetID() + "," + b.nameID + "," + b.textID + "," + b.texturePath + "," + b.size.ToString(CultureInfo.InvariantCulture) + "," + b.speed.ToString(CultureInfo.InvariantCulture) + "," + b.fire + "," + b.rocket + "," + b.objTextureName;

        return editVal;

    }

    public static Ball StringToBall(Ball b, string s) {

        string[] savedState = s.Split(',');

        // The b argument is not read. The object initializer runs after the constructor, so the
        // parsed values replace whatever the constructor set for those members.
        return new Ball(2, 1f, 0, 0) { ID = int.Parse(savedState[0]), nameID = int.Parse(savedState[1]), textID = int.Parse(savedState[2]), texturePath = savedState[3], size = float.Parse(savedState[4], CultureInfo.InvariantCulture), speed = float.Parse(savedState[5], CultureInfo.InvariantCulture), fire = int.Parse(savedState[6]), rocket = int.Parse(savedState[7]), objTextureName= savedState[8] };
    }


    public static string ShopItemToString(ShopItem s) {

        string editVal = string.Empty;

        // itemShopType is written as its enum name, which Enum.Parse in StringToShopItem accepts.
        editVal += s.GetID() + "," + s.group + "," + s.typeID + "," + s.quantity + "," + s.price + "," + s.nameID + "," + s.textID + "," + s.texturePath + "," + s.name + "," + s.mainText + "," + s.itemShopType;

        return editVal;

    }

    /// <summary>
    /// Builds a new ShopItem from the eleven fields. The i argument is not read.
    /// </summary>
    public static ShopItem StringToShopItem(ShopItem i, string s) {

        string[] savedState = s.Split(',');

        return new ShopItem() {
            ID = int.Parse(savedState[0]),
            group = int.Parse(savedState[1]),
            typeID = int.Parse(savedState[2]),
            quantity = int.Parse(savedState[3]),
            price = int.Parse(savedState[4]),
            nameID = int.Parse(savedState[5]),
            textID = int.Parse(savedState[6]),
            texturePath = savedState[7],
            name = savedState[8],
            mainText = savedState[9],
            itemShopType = (ERewardType)System.Enum.Parse(typeof(ERewardType), savedState[10])
        };
    }


    public static string NationalityToString(Nationality n) {

        string editVal = string.Empty;

        // Three fields: ID, name, texturePath.
        editVal += n.ID + "," + n.name + "," + n.texturePath;

        return editVal;

    }

    /// <summary>
    /// Builds a new Nationality from the three fields. The n argument is not read.
    /// </summary>
    public static Nationality StringToNationality(Nationality n, string s) {

        string[] savedState = s.Split(',');

        return new Nationality()
        {
            ID = int.Parse(savedState[0]),
            name = savedState[1],
            texturePath = savedState[2]
        };
    }


    #region PLAYER

    public static string PlayerToString(Player p)
    {

        string editVal = string.Empty;
        
        // The line is seven fields, a comma, then the ball pairs. Because the pairs come last, a
        // comma inside playerName can be rejoined on load.
        editVal += p.isHumanPlayer +
            "," + p.nationalityID +
            "," + p.nationalityType +
            "," + p.sex +
            "," + p.shirt +
            "," + p.hair +
            "," + p.playerName +
            ",";

        // A Dictionary enumerates Keys and Values in matching order, so index i pairs each type
        // with its count. Example: {0:3, 2:1} becomes "0/3/2/1", and an empty dictionary leaves
        // the last field empty.
        List<BallType> ballTypes = new List<BallType>(p.myBalls.Keys);
        List<int> ballCounts = new List<int>(p.myBalls.Values);

        for(int i =0; i < ballTypes.Count; i++)
        {
            editVal += (int)ballTypes[i] + "/" + ballCounts[i];
            if (i < ballTypes.Count - 1)
                editVal += "/";
               
        }

        Debug.Log("Saved player data: " + editVal);
        return editVal;

    }

    public static Player StringToPlayer(Player p, string s)
    {

        string[] savedState = s.Split(',');

        // playerName rejoins every field between index 6 and the last one. Example:
        // "True,1,X,0,2,3,Ann,Lee,0/3" splits into 9 parts, and joining 2 of them from index 6
        // gives "Ann,Lee".
        p = new Player() {

            isHumanPlayer = bool.Parse(savedState[0]),
            nationalityID = int.Parse(savedState[1]),
            nationalityType = (ENationalityType)System.Enum.Parse(typeof(ENationalityType), savedState[2]),
            sex = int.Parse(savedState[3]),
            shirt = int.Parse(savedState[4]),
            hair = int.Parse(savedState[5]),
            playerName = string.Join(",", savedState, 6, savedState.Length - 7)
            

        };

        // The last field holds alternating ball type and count separated by '/'.
        string[] savedBallTypes = savedState[savedState.Length - 1].Split('/');
        if (p.myBalls == null)
            p.myBalls = new Dictionary<BallType, int>();

        for(int i = 0; i < savedBallTypes.Length; i+=2)
        {
            // An empty ball field splits into a single "". The && short-circuits on it, so index
            // i+1 is never read.
            if(savedBallTypes[i] != string.Empty && savedBallTypes[i+1] != string.Empty)
                p.myBalls[(BallType)int.Parse(savedBallTypes[i])] = int.Parse(savedBallTypes[i + 1]);
        }

        Debug.Log("Loaded player data: " + s);
        return p;

    }

    #endregion

    #region ANALYTICS

    public static string AnalDataToString(AnalData a)
    {

        string editVal = string.Empty;

        // Three fields; StringToAnalData reads them back by position.
        editVal += a.playedTimes +
            "," + a.lastPlayedLevel +
            "," + a.lastScreen;

        return editVal;

    }

    public static AnalData StringToAnalData(string s)
    {

        string[] savedState = s.Split(',');

        return new AnalData()
        {

            playedTimes = int.Parse(savedState[0]),
            lastPlayedLevel = int.Parse(savedState[1]),
            lastScreen = savedState.Length > 2 ? savedState[2] : savedState[1]

        };

    }

    #endregion

    #region TWEENING

    static public float CubicEaseOut(float t, float b, float c, float d) {
        // t is rescaled to t/d − 1, which runs from −1 to 0, so the curve starts fast and flattens
        // as it reaches b + c.
        return c * ((t = t / d - 1) * t * t + 1) + b;
    }

    //QUIN
    static public float QuintEaseInOut(float t, float b, float c, float d) {
        // t is measured in half-durations. Below 1 the curve accelerates, and above 1 it is
        // shifted by 2 and decelerates. At t = d/2 the value is b + c/2.
        if ((t /= d / 2) < 1) return c / 2 * t * t * t * t * t + b;
        return c / 2 * ((t -= 2) * t * t * t * t + 2) + b;
    }

    static public float QuadEaseInOut(float t, float b, float c, float d) {
        if ((t /= d / 2) < 1) return c / 2 * t * t + b;
        // The pre-decrement moves t from the 1..2 half-duration range to 0..1 before the
        // decelerating half is applied.
        return -c / 2 * ((--t) * (t - 2) - 1) + b;
    }

    // back ease out
    static public float BackEaseOut(float t, float b, float c, float d) {
        // 2.70158 is 1.70158 + 1. The curve overshoots b + c before settling: at t/d = 0.7 it is
        // about b + 1.08c.
        return c * ((t = t / d - 1) * t * (2.70158f * t + 1.70158f) + 1) + b;
    }

    // QUAD ease out
    static public float EaseOutQuad2(float t, float b, float c, float d) {
        t /= d;
        // Decelerating quadratic: at half the duration it has covered 0.75 of c.
        return -c * t * (t - 2) + b;
    }


    // QUAD ease in
    static public float EaseInQuad2(float t, float b, float c, float d) {
        t /= d;
        // Accelerating quadratic: at half the duration it has covered 0.25 of c.
        return c * t * t + b;
    }

   
    static public Vector3 GetMiddleVector(Vector3 first, Vector3 second, bool visualize = false, float scl = 1) {
        // Midpoint of the two vectors.
        return first + 0.5f * (second - first);
    }

    #endregion

}
