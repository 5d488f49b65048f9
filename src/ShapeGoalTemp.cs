/*
 * A collectible goal that sinks as GameManager.Instance.timeNum rises. It can be collected only
 * while timeNum is below 0.7, by a Player-layer collider within 1.5 units, which sets its
 * tempGoals entry. Once found, it lights up in startCol, drifts up two units and spins.
 */
using UnityEngine;

public class ShapeGoalTemp : MonoBehaviour {

    Vector3 startPos;
    public bool found = false;
    public Color startCol;
    public Color endCol;
    float alpha = 1f;

    Color indicatorStartCol;
    public Transform indicator;

    HSBColor pickupColor;

    public int id;

	// Use this for initialization
	void Start () {
        // Requires indicator to be assigned, and caches its color so it can be tinted by ambient
        // light each frame.
        indicatorStartCol = indicator.GetComponent<Renderer>().material.color;
        startCol.a = 1;
        startPos = transform.position;
	}
	
	// Update is called once per frame
	void Update () {
        pickupColor = new HSBColor(startCol);
        pickupColor.h = pickupColor.h + 0.01f;
        pickupColor.h = pickupColor.h % 1f;
        pickupColor.b = 0.96f;
        pickupColor.s = 1;

        pickupColor.s = Mathf.Clamp01(pickupColor.s);

        if (!found)
        {
            // Vector3.Lerp clamps its factor, so timeNum 0 keeps the goal at its start and timeNum
            // 1 or more puts it 1.6 units lower.
            transform.position = Vector3.Lerp(startPos, new Vector3(startPos.x, startPos.y - 1.6f, startPos.z), GameManager.Instance.timeNum);
            indicator.GetComponent<Renderer>().material.color = indicatorStartCol * RenderSettings.ambientLight;
            // A goal already marked in tempGoals becomes found without the player being near.
            if (GameManager.Instance.tempGoals[id])
            {
                found = true;
                GetComponent<Renderer>().material.color = startCol;
                indicator.GetComponent<Renderer>().material.color = startCol;
                GetComponent<Light>().enabled = true;
                GetComponent<Light>().color = startCol;
            }
            if (GameManager.Instance.timeNum < 0.7f)
            {
                GetComponent<Light>().enabled = false;
                alpha = 1;
                if (Physics.OverlapSphere(transform.position, 1.5f, 1 << LayerMask.NameToLayer("Player")).Length > 0)
                {
                    GameManager.Instance.tempGoals[id] = true;
                    found = true;
                    GetComponent<Renderer>().material.color = startCol;
                    indicator.GetComponent<Renderer>().material.color = startCol;
                    GetComponent<Light>().enabled = true;
                    GetComponent<Light>().color = startCol;
                }
                else
                {
                    pickupColor.a = alpha;
                    GetComponent<Renderer>().material.color = endCol;
                }
            }
            else
            {
                GetComponent<Light>().enabled = true;
                pickupColor.s *= (1 - GameManager.Instance.timeNum);
                // alpha steps up by 0.2 each frame and wraps to 0 once it passes 1. The light and
                // material therefore flicker in a repeating ramp while timeNum is 0.7 or higher.
                alpha += 0.2f;
                if (alpha > 1f)
                {
                    alpha = 0f;
                }
                pickupColor.a = 1;
                GetComponent<Light>().color = new Color(alpha * endCol.r, alpha * endCol.g, alpha * endCol.b);
                Color tempColor = endCol;
                tempColor.a = alpha;
                GetComponent<Renderer>().material.color = tempColor;
            }
        }
        else
        {
            transform.Rotate(new Vector3(Time.deltaTime, 7 * Time.deltaTime, 1.5f * Time.deltaTime));
            // Eases a fraction of the remaining distance each frame toward 2 units above the
            // start, so it slows as it nears.
            transform.position = Vector3.Lerp(transform.position, startPos + new Vector3(0, 2, 0), Time.deltaTime);
            indicator.GetComponent<Renderer>().material.color = startCol;
        }
	}
}
