/*
 * Fills the level-select screen from saved statistics: ActivateLevelButtons enables each level
 * button whose unlock field is 1, collects star and death counts of unlocked levels in order, and
 * shows the last panel holding any unlocked level. NextPanel and PreviousPanel step activePanel
 * within panels, and SortStarGrid then fills the shared star, death and background slots for that
 * panel.
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelPanels : MonoBehaviour {

	public List <GameObject> panels = new List<GameObject>();
	public List <int> levelStars = new List<int>();
	public List <int> levelDeaths = new List<int>();

	public List <Transform> starGrid = new List<Transform>();
	public List <UILabel> deathGrid = new List<UILabel>();

	public List<UI2DSprite> backgroundLvlpanelGrid = new List<UI2DSprite>();

	private int activePanel;

	public Sprite starEmpty;
	public Sprite starFull;
	public Sprite backgroundUnlockedLvl;
	public Sprite backgroundLockedLvl;


	public void ActivateLevelButtons(){
		LevelStatisticsManager levelStats = GameObject.FindGameObjectWithTag("LevelStatisticsManager").GetComponent<LevelStatisticsManager>();
		activePanel = 0;
		levelStars.Clear();
		levelDeaths.Clear();
		for (int i = 0; i < panels.Count; i++)
		{
			int levelsInAPanel = 0;
			foreach (Transform level in panels[i].transform)
			{
				// Field 2 is read as the unlock flag, 3 as stars and 4 as deaths, for the level
				// number parsed from the button name after its sixth character.
				if (levelStats.ReadStatisticField(2, int.Parse(level.name.Substring(6))) == 1)
				{
					level.gameObject.collider.enabled = true;
					levelsInAPanel += 1;
					levelStars.Add(levelStats.ReadStatisticField(3, int.Parse(level.name.Substring(6))));
					levelDeaths.Add(levelStats.ReadStatisticField(4, int.Parse(level.name.Substring(6))));
				}
				else
				{
					level.gameObject.collider.enabled = false;
				}
			}
			if (levelsInAPanel>0)
			{
				if(i!=0)
				{
					// Hides the previous panel so only the latest panel with unlocked levels stays
					// shown; a panel with none is hidden and leaves activePanel unchanged.
					panels[i-1].SetActive(false);
				}
				activePanel = i;
				panels[i].SetActive(true);
			}
			else
			{
				panels[i].SetActive(false);
			}
		}
		SortStarGrid();
	}

	public void Deactivate(){
		gameObject.SetActive(false);
	}

	public void NextPanel(){
		if (activePanel == panels.Count-1)
		{
			return;
		}
		else
		{
			panels[activePanel].SetActive(false);
			panels[activePanel+1].SetActive(true);
			activePanel += 1;
			SortStarGrid();
		}
	}

	public void PreviousPanel(){
		if (activePanel == 0)
		{
			return;
		}
		else
		{
			panels[activePanel].SetActive(false);
			panels[activePanel-1].SetActive(true);
			activePanel -= 1;
			SortStarGrid();
		}
	}

	private void SortStarGrid(){
		int activeLevels = starGrid.Count; 
		for (int i = 0; i<activeLevels; i ++)
		{
			// Slots map to unlocked entries by slot count per panel: with 5 slots on panel 1, slot
			// 2 reads entry 7; past the unlocked count the slot shows as locked.
			if (activeLevels * activePanel + i < levelStars.Count)
			{
				for (int j = 0; j<3; j++)
				{
					if (j < levelStars[activeLevels*activePanel+i])
					{
						starGrid[i].GetChild(j).GetComponent<UI2DSprite>().sprite2D = starFull;
					}
					else
					{
						starGrid[i].GetChild(j).GetComponent<UI2DSprite>().sprite2D = starEmpty;
					}
				}
				starGrid[i].gameObject.SetActive(true);
				deathGrid[i].text = "Deaths " + levelDeaths[activeLevels * activePanel + i].ToString();
				deathGrid[i].gameObject.SetActive(true);
				backgroundLvlpanelGrid[i].sprite2D = backgroundUnlockedLvl;
			}
			else
			{
				starGrid[i].gameObject.SetActive(false);
				deathGrid[i].gameObject.SetActive(false);
				backgroundLvlpanelGrid[i].sprite2D = backgroundLockedLvl;
			}
		}
	}
}
