/*
 * Declares an empty Unity component that imports the Google Play Games namespaces.
 */
using UnityEngine;
using Zenterix;
using GooglePlayGames;
using GooglePlayGames.BasicApi;

public class GooglePlus : MonoBehaviour
{
}
