/*
 * Persisted markers for new content: two ints, plus int lists for new recipes, recipe studies,
 * furniture, customers and chapter rewards.
 */
using System.Collections.Generic;

public class InspectInfo : LocalDataBase
{
    public int newLevelRecipe;
    public int newLevelId;
    public List<int> newRecipe = new List<int>();
    public List<int> newRecipeStudy = new List<int>();
    public List<int> newFurniture = new List<int>();
    public List<int> newCustomer = new List<int>();
    public List<int> newChapterReward = new List<int>();
}
