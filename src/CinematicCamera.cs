/*
 * Relays the pre-race cinematic's finish to the track's starting locations.
 */
using UnityEngine;

public class CinematicCamera : MonoBehaviour {
    public TrackStartingLocations startLocs;
    
    void PreRaceCinematicFinished() {
        startLocs.PreRaceCameraFinished();
    }
}
