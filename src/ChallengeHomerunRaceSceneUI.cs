using UnityEngine;

public class ChallengeHomerunRaceSceneUI : UIBase
{
	// Start is called before the first frame update
	void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
