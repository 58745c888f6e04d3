using System;
using UnityEngine;

/// <summary>
/// The saved counters behind the achievements. Each counter drives the entries of the achievement
/// list whose VisualAchievement.index it is linked to below.
/// </summary>
public class Achievements : MonoBehaviour {
	public static Achievements I;

	public Persistant_int nb_images_bought = Memory.Get("stat_images_bought", 0);
	public Persistant_int nb_differences_found = Memory.Get("stat_differences_found", 0);
	public Persistant_int nb_inapp = Memory.Get("stat_inapp", 0);
	public Persistant_int nb_facebook = Memory.Get("stat_facebook", 0);
	public Persistant_int nb_share = Memory.Get("stat_share", 0);
	public Persistant_int nb_images_1_stars = Memory.Get("stat_images_1_stars", 0);
	public Persistant_int nb_images_2_stars = Memory.Get("stat_images_2_stars", 0);
	public Persistant_int nb_images_3_stars = Memory.Get("stat_images_3_stars", 0);
	public Persistant_int nb_images_3_stars_no_errors = Memory.Get("stat_images_3_stars_no_errors", 0);
	public Persistant_int nb_images_with_3stars = Memory.Get("stat_images_with_3stars", 0);
	public Persistant_int nb_full_lost = Memory.Get("stat_full_lost", 0);
	public Persistant_int nb_2players = Memory.Get("stat_2players", 0);
	public Persistant_int nb_2players_full_lost = Memory.Get("stat_2players_full_lost", 0);
	public Persistant_int nb_2players_equality = Memory.Get("stat_2players_equality", 0);
	public Persistant_int nb_3stars_blind = Memory.Get("stat_3stars_blind", 0);
	public Persistant_int nb_3stars_hard = Memory.Get("stat_3stars_hard", 0);
	// Time records in seconds: lower is better, so they start high and only a lower time replaces them.
	public Persistant_int worst_diff_time_found = Memory.Get("stat_worst_diff_time_found", 9999);
	public Persistant_int worst_time_at_the_end_of_image = Memory.Get("stat_worst_time_at_the_end_of_image", 9999);
	public Persistant_int best_time_image = Memory.Get("stat_best_time_image", 9999);

	// The achievement list's entries, set by the scene.
	public VisualAchievement[] list;

	public Achievements() {
		I = this;
	}

	void Awake() {
		// The pictures' saved state, which the shop and the special spots below read.
		Pictures.Initialize();
	}

	// Entry indexes, named as the game services name them (MyEventHandler).
	void Start() {
		if (list == null) return;
		Count(0, nb_facebook, 1);					// Fan
		Count(1, nb_share, 1);						// Share Your Joy
		Count(2, nb_images_1_stars, 1);				// One Star
		Count(3, nb_images_2_stars, 1);				// Two Stars
		Count(4, nb_images_3_stars, 1);				// Three Stars
		Record(5, worst_diff_time_found, 0);		// The Ultimate Discovery
		Record(6, best_time_image, 30);				// Sprint to the Finish Line
		Count(7, nb_2players, 1);					// A Friendly Game
		Count(8, nb_2players, 10);					// Competitive Friends
		Count(9, nb_2players, 50);					// Who is the best Spotter?
		Count(10, nb_images_with_3stars, 10);		// Star Collector
		Count(11, nb_images_bought, 1);				// Starting my collection
		Count(12, nb_images_bought, 9);				// I want'em All!
		Count(13, nb_full_lost, 1);					// Let's call it Training
		Count(14, nb_2players_full_lost, 1);		// You are clearly the Best!
		Count(15, nb_2players_equality, 1);			// Status Quo
		Count(16, nb_3stars_blind, 1);				// Blind Eye
		Count(17, nb_3stars_hard, 1);				// You are so Fast!
		Count(18, nb_images_3_stars_no_errors, 1);	// Precision is your Last Name
		for (int i = 0; i < 10 && i < Pictures.Count; i++)
			Count(19 + i, Pictures.Items[i].special_spot, 1);	// #1 ... #10, the pictures' special spots
	}

	// Complete once the counter reaches goal.
	void Count(int index, Persistant_int counter, int goal) {
		Link(index, counter, (int v) => v / (float)goal);
	}

	// Complete once the time record is at most that many seconds.
	void Record(int index, Persistant_int time, int seconds) {
		Link(index, time, (int v) => v <= seconds ? 1f : 0f);
	}

	void Link(int index, Persistant_int counter, Func<int, float> progress) {
		Persistant_int.OnChangeDelegate show = (int v) => {
			foreach (VisualAchievement a in list)
				if (a != null && a.index == index) a.percentage = progress(v);
		};
		counter.OnChange += show;
		show(counter.Value);
	}
}
