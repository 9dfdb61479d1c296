/*
 * Plain value holding one level's listing data: id, name, author, rating, element and star counts,
 * vote and Birth, all set by the constructor.
 */
using UnityEngine;

public struct LevelClass
{
	public int LevelID;
	public string LevelName;
	public string Author;
	
	public float Rating;
	public int numElements;
	public int numStars;
	public int vote;
	public int Birth;
	
	public LevelClass(int LevelID, string LevelName, string Author, float Rating, int numElements, int numStars, int vote, int Birth)
	{
		this.LevelID = LevelID;
		this.LevelName = LevelName;
		this.Author = Author;
		
		this.Rating = Rating;
		this.numElements = numElements;
		this.numStars = numStars;	
		this.vote = vote;
		this.Birth = Birth;
	}
}
