/*
 * Exposes a RequestReview entry point alongside a private in-app review flag.
 */
using UnityEngine;

public class ReviewManager
{
    private bool _canReviewInApp;

    public void RequestReview() {
    }
}
