/*
 * Plays the arrow sound once when the object passes below x 15, and on its first Player contact
 * turns it into a falling, spinning physics body.
 */
using System;
using DG.Tweening;
using UnityEngine;

public class ArrowScript : MonoBehaviour
{
    private bool played;
    
	private Rigidbody2D rb;
    // Start is called before the first frame update
    void Start()
    {
	    rb = GetComponent<Rigidbody2D>();
    }

    // Update is called once per frame
    void Update()
    {
	    // Without the played flag, the sound would replay on every frame after crossing.
	    if (!played && transform.position.x < 15f)
	    {
		    TSM.SoundManager.Instance.PlaySe("arrow");
		    played = true;
	    }
	}

    private void OnTriggerEnter2D(Collider2D other)
    {
	    // The body becomes Dynamic below, so later Player contacts skip this branch.
	    if (other.gameObject.tag == "Player" && 
	        rb.bodyType != RigidbodyType2D.Dynamic)
	    {
		    
		    rb.bodyType = RigidbodyType2D.Dynamic;
		    rb.gravityScale = 4;
		    
		    rb.AddForce(transform.right * UnityEngine.Random.Range(500f, 1000f));
		    // With loops set to -1, the spin never ends.
		    transform.DOLocalRotate(new Vector3(0, 0, 360), 0.5f, RotateMode.FastBeyond360)
			    .SetEase(Ease.Linear)
			    .SetLoops(-1, LoopType.Restart);
		    GetComponent<SideMoveObject>().speed = 0;
	    }
    }
}
