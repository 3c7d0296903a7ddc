/*
 * Tags an object with a SystemLanguage value chosen in the Inspector.
 */
using UnityEngine;

public class LanguageUi : MonoBehaviour
{
	public SystemLanguage language;
}
