/*
 * Returns the device's system language as its integer enum value.
 */
using UnityEngine;

public class LanguageSelection  {

	public static int getlanguage()
	{
		return (int)Application.systemLanguage;
	}
}
