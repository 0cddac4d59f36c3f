using Solver.Components;
using System;
using UnityEngine;
using UnityEngine.UI;

public class SolverBehaviour : MonoBehaviour {

	/// <summary>
	/// Komponent solvera jest dostepny dla wszystkich obiektów jako zmienna statyczna
	/// </summary>
	public static Solver.Components.Solver Solver;

	public Text CheckSolvabilityText;
	public Button CheckSolvabilityButton;

	public int NumberOfSteps = 20;

	public void SetNumberOfSteps(string num) {
		// Input that is not a number keeps the previous value.
		int steps;
		if (Int32.TryParse(num, out steps))
			NumberOfSteps = steps;
	}

	public void SolveClick() {
		//Przy odpaleniu na głównej scenie nie mogę puścić solvera (nic nie robi)
		if (WorldPresentationManager.Instance.World == null) return;
		// The editor and the tile views are cut off from game events first, so the solver's
		// simulated moves do not update the scene.
		PrepareWorld();
		//Do solvera wysyłana jest obecna świata "tak jak jest""
		DoSolverActions();
		// Must run after solving: the reset restores the snapshot taken in DoSolverActions, and
		// then the events are registered again.
		RestoreWorld();
	}

	public void CheckSolvabilityClick() {
		//Przy odpaleniu na głównej scenie nie mogę puścić solvera (nic nie robi)
		if (WorldPresentationManager.Instance.World == null) return;

		PrepareWorld();
		//Do solvera wysyłana jest obecna świata "tak jak jest""
		DoSolverActions(checkOnlySolvability:true);
		RestoreWorld();
	}

	/// <summary>
	/// Tylko w przypadku wykonywania solvera " w miejscu"
	/// </summary>
	private void PrepareWorld() {
		//czyścimy edytor z możliwości edycji podczas rozwiązywania
		GameLogicManager.Instance.UnregisterEvents();
		foreach (var pair in GameData.TileGoMap) {
			pair.Value.UnregisterEvents();
		}
	}

	private void RestoreWorld() {
		//Przy wariancie, gdzie wraca stan na świat startowy trzeba zresetować świat, aby móc znowu go edytować
		//Należy usunąć obsługę edytora z obecnego świata, ponieważ zostanie on stworzony na nowo
		GameLogicManager.Instance.Game.ResetGame();
		GameLogicManager.Instance.RegisterEvents();
		//Przywrócenie obsługi edytora dla aktualnego świata
		foreach (var pair in GameData.TileGoMap) {
			pair.Value.RegisterEvents();
		}
	}

	/// <summary>
	/// Wykanie wszystkiego związanego z rozwiązywaniem planszy
	/// </summary>
	/// <param name="checkOnlySolvability">Flaga informująca, czy należy podać najkrótsze rozwiązanie, czy tylko informacje czy jest rozwiazywalne</param>
	private void DoSolverActions(bool checkOnlySolvability = false) {
		// This snapshot is what RestoreWorld resets to, so solving leaves the edited level
		// unchanged.
		GameLogicManager.Instance.Game.CreateNewStartingSnapshot();


		// The solver gets its own Game built on the same World object.
		var game = new Assets.Scripts.Models.Game(WorldPresentationManager.Instance.World, isSolverGame:true);

		//przekazanie świata do solvera
		SolverBehaviour.Solver = new Solver.Components.Solver(game);

		//Wszelkie znajdywane kroki przez solvera nie działają, aż do puszczenia ShowSolution

		bool solvable = SolverBehaviour.Solver.GetFirstSolution(NumberOfSteps) != null;

		if (solvable) {
			//wyświetlamy powiadomienie tekstowe o rozwiązaniu
			CheckSolvabilityText.text = "Znaleziono rozwiązanie";
			CheckSolvabilityButton.image.color = Color.green;

            if (!checkOnlySolvability)
            {
                Debug.Log("Solution found!");
                // The game is reset before the shortest search and after it, so the search and the
                // panel both start from the beginning.
                game.ResetToBeggining();
	            var bestSol = SolverBehaviour.Solver.GetShortestSolution(NumberOfSteps);
                game.ResetToBeggining();
                SolverPanelBehaviour.Instance.Initialize(bestSol);
            }
		}
		else {
			CheckSolvabilityText.text = "Brak rozwiązań";
			CheckSolvabilityButton.image.color = Color.red;
		}
	}
}
