/*
 * Reads the dealt hand and sets up the table screen from the string state fields.
 * scanKembarlanjutBacaKartuLagi first looks for an exact duplicate among the seven card strings
 * and hands off to step() if it finds one. Otherwise it records up to three pairs by the character
 * at index 1 and continues to lanjutBacaKartuLagi2, which splits eBet, sets button states and
 * reveals cards according to bKlik and bMouse. bet routes the bet button by the same two fields,
 * while Mati and Hidup switch between the dimmed, flashing idle look and the red active look.
 * UbahColok cycles AngkaFull, posts it through UpdateColok and then rescans.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Networking;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public partial class MenuPanel : MonoBehaviour
{
	/// <summary>
	/// Each of bSatu…bTujuh must be a string of at least two characters, because the pair scan
	/// reads Substring(1, 1) from each; a shorter string throws ArgumentOutOfRangeException. The 21
	/// else-if tests cover each unordered pair of the seven cards once.
	/// </summary>
	private void scanKembarlanjutBacaKartuLagi()
	{
		// An exact duplicate among the seven card strings starts step() and skips both the pair
		// recording and lanjutBacaKartuLagi2. Every branch does the same thing, so only whether
		// some duplicate exists matters, not which one.
		if (bSatu == bDua)
		{
			StartCoroutine(step());
		}
		else if (bSatu == bTiga)
		{
			StartCoroutine(step());
		}
		else if (bSatu == bEmpat)
		{
			StartCoroutine(step());
		}
		else if (bSatu == bLima)
		{
			StartCoroutine(step());
		}
		else if (bSatu == bEnam)
		{
			StartCoroutine(step());
		}
		else if (bSatu == bTujuh)
		{
			StartCoroutine(step());
		}
		else if (bDua == bTiga)
		{
			StartCoroutine(step());
		}
		else if (bDua == bEmpat)
		{
			StartCoroutine(step());
		}
		else if (bDua == bLima)
		{
			StartCoroutine(step());
		}
		else if (bDua == bEnam)
		{
			StartCoroutine(step());
		}
		else if (bDua == bTujuh)
		{
			StartCoroutine(step());
		}
		else if (bTiga == bEmpat)
		{
			StartCoroutine(step());
		}
		else if (bTiga == bLima)
		{
			StartCoroutine(step());
		}
		else if (bTiga == bEnam)
		{
			StartCoroutine(step());
		}
		else if (bTiga == bTujuh)
		{
			StartCoroutine(step());
		}
		else if (bEmpat == bLima)
		{
			StartCoroutine(step());
		}
		else if (bEmpat == bEnam)
		{
			StartCoroutine(step());
		}
		else if (bEmpat == bTujuh)
		{
			StartCoroutine(step());
		}
		else if (bLima == bEnam)
		{
			StartCoroutine(step());
		}
		else if (bLima == bTujuh)
		{
			StartCoroutine(step());
		}
		else if (bEnam == bTujuh)
		{
			StartCoroutine(step());
		}
		else
		{
			// C1..C7 mark cards 1..7 that already belong to a recorded pair, so each card
			// joins at most one pair. Pairs are tried in order 1-2, 1-3 … 6-7, so lower positions
			// claim their partner first.
			bool C1 = false;
			bool C2 = false;
			bool C3 = false;
			bool C4 = false;
			bool C5 = false;
			bool C6 = false;
			bool C7 = false;
			// Only the character at index 1 is compared here. For example, if cards 1, 2 and 3 all
			// share it, 1-2 is recorded and 1-3 and 2-3 are skipped because C1 and C2 are set, so
			// three alike give one pair. If cards 1 to 4 all share it, the result is 1-2 and then
			// 3-4, with the same character recorded twice.
			if (bSatu.Substring(1, 1) == bDua.Substring(1, 1) && !C1 && !C2)
			{
				// Colok1..Colok3 are filled in order and are not cleared in this method, so slots
				// already filled before this call push new pairs into later slots. Once all three
				// are full, a further pair's character is dropped, but its cards are still marked
				// as used.
				if (Colok1 == "")
				{
					Colok1 = bSatu.Substring(1, 1);
				}
				else if (Colok2 == "")
				{
					Colok2 = bSatu.Substring(1, 1);
				}
				else if (Colok3 == "")
				{
					Colok3 = bSatu.Substring(1, 1);
				}
				// TutupColok slots are filled independently of the Colok slots and take the two
				// card positions as digits, so cards 1 and 2 give "12". The two slot lists stay
				// aligned only if both started equally filled.
				if (TutupColok1 == "")
				{
					TutupColok1 = "12";
				}
				else if (TutupColok2 == "")
				{
					TutupColok2 = "12";
				}
				else if (TutupColok3 == "")
				{
					TutupColok3 = "12";
				}
				C1 = true;
				C2 = true;
			}
			if (bSatu.Substring(1, 1) == bTiga.Substring(1, 1) && !C1 && !C3)
			{
				if (Colok1 == "")
				{
					Colok1 = bSatu.Substring(1, 1);
				}
				else if (Colok2 == "")
				{
					Colok2 = bSatu.Substring(1, 1);
				}
				else if (Colok3 == "")
				{
					Colok3 = bSatu.Substring(1, 1);
				}
				if (TutupColok1 == "")
				{
					TutupColok1 = "13";
				}
				else if (TutupColok2 == "")
				{
					TutupColok2 = "13";
				}
				else if (TutupColok3 == "")
				{
					TutupColok3 = "13";
				}
				C1 = true;
				C3 = true;
			}
			if (bSatu.Substring(1, 1) == bEmpat.Substring(1, 1) && !C1 && !C4)
			{
				if (Colok1 == "")
				{
					Colok1 = bSatu.Substring(1, 1);
				}
				else if (Colok2 == "")
				{
					Colok2 = bSatu.Substring(1, 1);
				}
				else if (Colok3 == "")
				{
					Colok3 = bSatu.Substring(1, 1);
				}
				if (TutupColok1 == "")
				{
					TutupColok1 = "14";
				}
				else if (TutupColok2 == "")
				{
					TutupColok2 = "14";
				}
				else if (TutupColok3 == "")
				{
					TutupColok3 = "14";
				}
				C1 = true;
				C4 = true;
			}
			if (bSatu.Substring(1, 1) == bLima.Substring(1, 1) && !C1 && !C5)
			{
				if (Colok1 == "")
				{
					Colok1 = bSatu.Substring(1, 1);
				}
				else if (Colok2 == "")
				{
					Colok2 = bSatu.Substring(1, 1);
				}
				else if (Colok3 == "")
				{
					Colok3 = bSatu.Substring(1, 1);
				}
				if (TutupColok1 == "")
				{
					TutupColok1 = "15";
				}
				else if (TutupColok2 == "")
				{
					TutupColok2 = "15";
				}
				else if (TutupColok3 == "")
				{
					TutupColok3 = "15";
				}
				C1 = true;
				C5 = true;
			}
			if (bSatu.Substring(1, 1) == bEnam.Substring(1, 1) && !C1 && !C6)
			{
				if (Colok1 == "")
				{
					Colok1 = bSatu.Substring(1, 1);
				}
				else if (Colok2 == "")
				{
					Colok2 = bSatu.Substring(1, 1);
				}
				else if (Colok3 == "")
				{
					Colok3 = bSatu.Substring(1, 1);
				}
				if (TutupColok1 == "")
				{
					TutupColok1 = "16";
				}
				else if (TutupColok2 == "")
				{
					TutupColok2 = "16";
				}
				else if (TutupColok3 == "")
				{
					TutupColok3 = "16";
				}
				C1 = true;
				C6 = true;
			}
			if (bSatu.Substring(1, 1) == bTujuh.Substring(1, 1) && !C1 && !C7)
			{
				if (Colok1 == "")
				{
					Colok1 = bSatu.Substring(1, 1);
				}
				else if (Colok2 == "")
				{
					Colok2 = bSatu.Substring(1, 1);
				}
				else if (Colok3 == "")
				{
					Colok3 = bSatu.Substring(1, 1);
				}
				if (TutupColok1 == "")
				{
					TutupColok1 = "17";
				}
				else if (TutupColok2 == "")
				{
					TutupColok2 = "17";
				}
				else if (TutupColok3 == "")
				{
					TutupColok3 = "17";
				}
				C1 = true;
				C7 = true;
			}
			if (bDua.Substring(1, 1) == bTiga.Substring(1, 1) && !C2 && !C3)
			{
				if (Colok1 == "")
				{
					Colok1 = bDua.Substring(1, 1);
				}
				else if (Colok2 == "")
				{
					Colok2 = bDua.Substring(1, 1);
				}
				else if (Colok3 == "")
				{
					Colok3 = bDua.Substring(1, 1);
				}
				if (TutupColok1 == "")
				{
					TutupColok1 = "23";
				}
				else if (TutupColok2 == "")
				{
					TutupColok2 = "23";
				}
				else if (TutupColok3 == "")
				{
					TutupColok3 = "23";
				}
				C2 = true;
				C3 = true;
			}
			if (bDua.Substring(1, 1) == bEmpat.Substring(1, 1) && !C2 && !C4)
			{
				if (Colok1 == "")
				{
					Colok1 = bDua.Substring(1, 1);
				}
				else if (Colok2 == "")
				{
					Colok2 = bDua.Substring(1, 1);
				}
				else if (Colok3 == "")
				{
					Colok3 = bDua.Substring(1, 1);
				}
				if (TutupColok1 == "")
				{
					TutupColok1 = "24";
				}
				else if (TutupColok2 == "")
				{
					TutupColok2 = "24";
				}
				else if (TutupColok3 == "")
				{
					TutupColok3 = "24";
				}
				C2 = true;
				C4 = true;
			}
			if (bDua.Substring(1, 1) == bLima.Substring(1, 1) && !C2 && !C5)
			{
				if (Colok1 == "")
				{
					Colok1 = bDua.Substring(1, 1);
				}
				else if (Colok2 == "")
				{
					Colok2 = bDua.Substring(1, 1);
				}
				else if (Colok3 == "")
				{
					Colok3 = bDua.Substring(1, 1);
				}
				if (TutupColok1 == "")
				{
					TutupColok1 = "25";
				}
				else if (TutupColok2 == "")
				{
					TutupColok2 = "25";
				}
				else if (TutupColok3 == "")
				{
					TutupColok3 = "25";
				}
				C2 = true;
				C5 = true;
			}
			if (bDua.Substring(1, 1) == bEnam.Substring(1, 1) && !C2 && !C6)
			{
				if (Colok1 == "")
				{
					Colok1 = bDua.Substring(1, 1);
				}
				else if (Colok2 == "")
				{
					Colok2 = bDua.Substring(1, 1);
				}
				else if (Colok3 == "")
				{
					Colok3 = bDua.Substring(1, 1);
				}
				if (TutupColok1 == "")
				{
					TutupColok1 = "26";
				}
				else if (TutupColok2 == "")
				{
					TutupColok2 = "26";
				}
				else if (TutupColok3 == "")
				{
					TutupColok3 = "26";
				}
				C2 = true;
				C6 = true;
			}
			if (bDua.Substring(1, 1) == bTujuh.Substring(1, 1) && !C2 && !C7)
			{
				if (Colok1 == "")
				{
					Colok1 = bDua.Substring(1, 1);
				}
				else if (Colok2 == "")
				{
					Colok2 = bDua.Substring(1, 1);
				}
				else if (Colok3 == "")
				{
					Colok3 = bDua.Substring(1, 1);
				}
				if (TutupColok1 == "")
				{
					TutupColok1 = "27";
				}
				else if (TutupColok2 == "")
				{
					TutupColok2 = "27";
				}
				else if (TutupColok3 == "")
				{
					TutupColok3 = "27";
				}
				C2 = true;
				C7 = true;
			}
			if (bTiga.Substring(1, 1) == bEmpat.Substring(1, 1) && !C3 && !C4)
			{
				if (Colok1 == "")
				{
					Colok1 = bTiga.Substring(1, 1);
				}
				else if (Colok2 == "")
				{
					Colok2 = bTiga.Substring(1, 1);
				}
				else if (Colok3 == "")
				{
					Colok3 = bTiga.Substring(1, 1);
				}
				if (TutupColok1 == "")
				{
					TutupColok1 = "34";
				}
				else if (TutupColok2 == "")
				{
					TutupColok2 = "34";
				}
				else if (TutupColok3 == "")
				{
					TutupColok3 = "34";
				}
				C3 = true;
				C4 = true;
			}
			if (bTiga.Substring(1, 1) == bLima.Substring(1, 1) && !C3 && !C5)
			{
				if (Colok1 == "")
				{
					Colok1 = bTiga.Substring(1, 1);
				}
				else if (Colok2 == "")
				{
					Colok2 = bTiga.Substring(1, 1);
				}
				else if (Colok3 == "")
				{
					Colok3 = bTiga.Substring(1, 1);
				}
				if (TutupColok1 == "")
				{
					TutupColok1 = "35";
				}
				else if (TutupColok2 == "")
				{
					TutupColok2 = "35";
				}
				else if (TutupColok3 == "")
				{
					TutupColok3 = "35";
				}
				C3 = true;
				C5 = true;
			}
			if (bTiga.Substring(1, 1) == bEnam.Substring(1, 1) && !C3 && !C6)
			{
				if (Colok1 == "")
				{
					Colok1 = bTiga.Substring(1, 1);
				}
				else if (Colok2 == "")
				{
					Colok2 = bTiga.Substring(1, 1);
				}
				else if (Colok3 == "")
				{
					Colok3 = bTiga.Substring(1, 1);
				}
				if (TutupColok1 == "")
				{
					TutupColok1 = "36";
				}
				else if (TutupColok2 == "")
				{
					TutupColok2 = "36";
				}
				else if (TutupColok3 == "")
				{
					TutupColok3 = "36";
				}
				C3 = true;
				C6 = true;
			}
			if (bTiga.Substring(1, 1) == bTujuh.Substring(1, 1) && !C3 && !C7)
			{
				if (Colok1 == "")
				{
					Colok1 = bTiga.Substring(1, 1);
				}
				else if (Colok2 == "")
				{
					Colok2 = bTiga.Substring(1, 1);
				}
				else if (Colok3 == "")
				{
					Colok3 = bTiga.Substring(1, 1);
				}
				if (TutupColok1 == "")
				{
					TutupColok1 = "37";
				}
				else if (TutupColok2 == "")
				{
					TutupColok2 = "37";
				}
				else if (TutupColok3 == "")
				{
					TutupColok3 = "37";
				}
				C3 = true;
				C7 = true;
			}
			if (bEmpat.Substring(1, 1) == bLima.Substring(1, 1) && !C4 && !C5)
			{
				if (Colok1 == "")
				{
					Colok1 = bEmpat.Substring(1, 1);
				}
				else if (Colok2 == "")
				{
					Colok2 = bEmpat.Substring(1, 1);
				}
				else if (Colok3 == "")
				{
					Colok3 = bEmpat.Substring(1, 1);
				}
				if (TutupColok1 == "")
				{
					TutupColok1 = "45";
				}
				else if (TutupColok2 == "")
				{
					TutupColok2 = "45";
				}
				else if (TutupColok3 == "")
				{
					TutupColok3 = "45";
				}
				C4 = true;
				C5 = true;
			}
			if (bEmpat.Substring(1, 1) == bEnam.Substring(1, 1) && !C4 && !C6)
			{
				if (Colok1 == "")
				{
					Colok1 = bEmpat.Substring(1, 1);
				}
				else if (Colok2 == "")
				{
					Colok2 = bEmpat.Substring(1, 1);
				}
				else if (Colok3 == "")
				{
					Colok3 = bEmpat.Substring(1, 1);
				}
				if (TutupColok1 == "")
				{
					TutupColok1 = "46";
				}
				else if (TutupColok2 == "")
				{
					TutupColok2 = "46";
				}
				else if (TutupColok3 == "")
				{
					TutupColok3 = "46";
				}
				C4 = true;
				C6 = true;
			}
			if (bEmpat.Substring(1, 1) == bTujuh.Substring(1, 1) && !C4 && !C7)
			{
				if (Colok1 == "")
				{
					Colok1 = bEmpat.Substring(1, 1);
				}
				else if (Colok2 == "")
				{
					Colok2 = bEmpat.Substring(1, 1);
				}
				else if (Colok3 == "")
				{
					Colok3 = bEmpat.Substring(1, 1);
				}
				if (TutupColok1 == "")
				{
					TutupColok1 = "47";
				}
				else if (TutupColok2 == "")
				{
					TutupColok2 = "47";
				}
				else if (TutupColok3 == "")
				{
					TutupColok3 = "47";
				}
				C4 = true;
				C7 = true;
			}
			if (bLima.Substring(1, 1) == bEnam.Substring(1, 1) && !C5 && !C6)
			{
				if (Colok1 == "")
				{
					Colok1 = bLima.Substring(1, 1);
				}
				else if (Colok2 == "")
				{
					Colok2 = bLima.Substring(1, 1);
				}
				else if (Colok3 == "")
				{
					Colok3 = bLima.Substring(1, 1);
				}
				if (TutupColok1 == "")
				{
					TutupColok1 = "56";
				}
				else if (TutupColok2 == "")
				{
					TutupColok2 = "56";
				}
				else if (TutupColok3 == "")
				{
					TutupColok3 = "56";
				}
				C5 = true;
				C6 = true;
			}
			if (bLima.Substring(1, 1) == bTujuh.Substring(1, 1) && !C5 && !C7)
			{
				if (Colok1 == "")
				{
					Colok1 = bLima.Substring(1, 1);
				}
				else if (Colok2 == "")
				{
					Colok2 = bLima.Substring(1, 1);
				}
				else if (Colok3 == "")
				{
					Colok3 = bLima.Substring(1, 1);
				}
				if (TutupColok1 == "")
				{
					TutupColok1 = "57";
				}
				else if (TutupColok2 == "")
				{
					TutupColok2 = "57";
				}
				else if (TutupColok3 == "")
				{
					TutupColok3 = "57";
				}
				C5 = true;
				C7 = true;
			}
			if (bEnam.Substring(1, 1) == bTujuh.Substring(1, 1) && !C7 && !C6)
			{
				if (Colok1 == "")
				{
					Colok1 = bEnam.Substring(1, 1);
				}
				else if (Colok2 == "")
				{
					Colok2 = bEnam.Substring(1, 1);
				}
				else if (Colok3 == "")
				{
					Colok3 = bEnam.Substring(1, 1);
				}
				if (TutupColok1 == "")
				{
					TutupColok1 = "67";
				}
				else if (TutupColok2 == "")
				{
					TutupColok2 = "67";
				}
				else if (TutupColok3 == "")
				{
					TutupColok3 = "67";
				}
				C7 = true;
				C6 = true;
			}
			// Reached only when no exact duplicate was found, after all 21 pair tests have run.
			lanjutBacaKartuLagi2();
		}
	}

	/// <summary>
	/// Runs after the pair scan. eBet must hold at least 14 characters; it is cut into seven
	/// two-character pieces lSatu…lTujuh in card order, so offset 4 gives lTiga. Whichever branch
	/// runs, the method always ends by hiding loading and calling StartCekPesan.
	/// </summary>
	private void lanjutBacaKartuLagi2()
	{
		lSatu = eBet.Substring(0, 2);
		lDua = eBet.Substring(2, 2);
		lTiga = eBet.Substring(4, 2);
		lEmpat = eBet.Substring(6, 2);
		lLima = eBet.Substring(8, 2);
		lEnam = eBet.Substring(10, 2);
		lTujuh = eBet.Substring(12, 2);
		// eScan "1" marks this path; UbahColok sets eScan to "0" before its own scan.
		eScan = "1";
		// The parsed value is not kept, so this line only parses bPlay; a non-numeric bPlay throws
		// FormatException here, before NilaiBet runs.
		int.Parse(bPlay);
		NilaiBet();
		// This method only disables the coin buttons, never enables them, so a button turned off
		// earlier stays off even when its amount is non-zero.
		if (AngkaDeposit.text == "0")
		{
			TombolCoinPlus.interactable = false;
		}
		if (AngkaCredit.text == "0")
		{
			TombolCoinMinus.interactable = false;
		}
		// With bKlik "0", bMouse "1" to "3" reveals progressively more cards. "1" shows cards 1
		// and 3 with a cover at slot 2. "2" adds a second cover at slot 4 and card 5. "3" also
		// adds card 6 and the third bet row.
		if (bKlik == "0")
		{
			if (bMouse == "0")
			{
				// When credit and all four bet amounts are "0", the dimmed idle look from Mati is
				// used. The IsInvoking check keeps a running flash from restarting, since Mati
				// resets PosisiKartuFlash to 0.
				if (AngkaCredit.text == "0" && BetSatu.text == "0" && BetDua.text == "0" && BetTiga.text == "0" && BetEmpat.text == "0")
				{
					if (!IsInvoking("KartuFlash"))
					{
						Mati();
					}
				}
				else
				{
					Hidup();
				}
				// After either look is applied, the play logo is shown and Deal is locked with
				// sprite index 1.
				BackgroundLogoPlay.gameObject.SetActive(true);
				TombolDeal.interactable = false;
				ImageTombolDeal.sprite = GambarTombolDeal[1];
			}
			else if (bMouse == "1")
			{
				TombolNonAktif(false);
				TombolColok.interactable = false;
				Merah();
				TampilKartu(1, bSatu);
				// Kartu holds seven entries per posisiBerapa, so this is that block's third entry;
				// posisiBerapa 1 gives index 9. tutup holds two covers per modeBerapa, so mode 2
				// uses indices 4 and 5.
				Kartu[posisiBerapa * 7 + 2].sprite = tutup[modeBerapa * 2];
				TampilKartu(3, bTiga);
			}
			else if (bMouse == "2")
			{
				TombolNonAktif(false);
				TombolColok.interactable = false;
				BetDua.gameObject.SetActive(true);
				Merah();
				TampilKartu(1, bSatu);
				Kartu[posisiBerapa * 7 + 2].sprite = tutup[modeBerapa * 2];
				TampilKartu(3, bTiga);
				Kartu[posisiBerapa * 7 + 4].sprite = tutup[modeBerapa * 2 + 1];
				TampilKartu(5, bLima);
			}
			else if (bMouse == "3")
			{
				TombolNonAktif(false);
				TombolColok.interactable = false;
				BetDua.gameObject.SetActive(true);
				BetTiga.gameObject.SetActive(true);
				Merah();
				TampilKartu(1, bSatu);
				Kartu[posisiBerapa * 7 + 2].sprite = tutup[modeBerapa * 2];
				TampilKartu(3, bTiga);
				Kartu[posisiBerapa * 7 + 4].sprite = tutup[modeBerapa * 2 + 1];
				TampilKartu(5, bLima);
				TampilKartu(6, bEnam);
			}
		}
		else if (bKlik == "1" && (bMouse == "7" || bMouse == "9" || bMouse == "1" || bMouse == "2" || bMouse == "3"))
		{
			TombolNonAktif(false);
			TombolColok.interactable = false;
			TombolBetCollect.interactable = false;
			TombolDeal.interactable = false;
			BetDua.gameObject.SetActive(true);
			BetTiga.gameObject.SetActive(true);
			BetEmpat.gameObject.SetActive(true);
			Merah();
			TampilKartu(1, bSatu);
			TampilKartu(2, bDua);
			TampilKartu(3, bTiga);
			TampilKartu(4, bEmpat);
			TampilKartu(5, bLima);
			TampilKartu(6, bEnam);
			TampilKartu(7, bTujuh);
			scanRoyalFlush();
		}
		loading.SetActive(false);
		StartCekPesan();
	}

	/// <summary>
	/// Activates the table panels, payout labels and buttons, and hides MenuAwal. BigSmall is made
	/// visible but non-interactive, and the background switches to sprite index 1. The payout value
	/// labels hidden by ClearHasilPerhitungan become visible again here.
	/// </summary>
	private void showing()
	{
		Meja.gameObject.SetActive(true);
		AngkaFull.gameObject.SetActive(true);
		NilaiBonusRoyalFlush.gameObject.SetActive(true);
		NilaiBonus5ofAKing.gameObject.SetActive(true);
		NilaiBonusStraightFlush.gameObject.SetActive(true);
		NilaiBonus4ofAKing.gameObject.SetActive(true);
		NilaiBonusFullHouse.gameObject.SetActive(true);
		Room.gameObject.SetActive(true);
		Full.gameObject.SetActive(true);
		Credit.gameObject.SetActive(true);
		AngkaCredit.gameObject.SetActive(true);
		Bet.gameObject.SetActive(true);
		BetSatu.gameObject.SetActive(true);
		M1.gameObject.SetActive(true);
		M2.gameObject.SetActive(true);
		X.gameObject.SetActive(true);
		Dua.gameObject.SetActive(true);
		RoyalFlush.gameObject.SetActive(true);
		FiveOfKind.gameObject.SetActive(true);
		StraightFlush.gameObject.SetActive(true);
		FourOfKind.gameObject.SetActive(true);
		FullHouse.gameObject.SetActive(true);
		Flush.gameObject.SetActive(true);
		Straight.gameObject.SetActive(true);
		ThreeOfKind.gameObject.SetActive(true);
		TwoPairs.gameObject.SetActive(true);
		AcePair.gameObject.SetActive(true);
		NilaiRoyalFlush.gameObject.SetActive(true);
		NilaiAKingOf5.gameObject.SetActive(true);
		NilaiStraightFlush.gameObject.SetActive(true);
		NilaiAKingOf4.gameObject.SetActive(true);
		NilaiFullHouse.gameObject.SetActive(true);
		NilaiFlush.gameObject.SetActive(true);
		NilaiStraight.gameObject.SetActive(true);
		NilaiAKingOf3.gameObject.SetActive(true);
		NilaiPair2.gameObject.SetActive(true);
		NilaiAcePair.gameObject.SetActive(true);
		TombolColok.gameObject.SetActive(true);
		TombolCoinPlus.gameObject.SetActive(true);
		TombolCoinMinus.gameObject.SetActive(true);
		BackgroundLogoPlay.gameObject.SetActive(true);
		TombolHome.gameObject.SetActive(true);
		TombolBigSmall.gameObject.SetActive(true);
		TombolBigSmall.interactable = false;
		TombolBetCollect.gameObject.SetActive(true);
		TombolDeal.gameObject.SetActive(true);
		TombolMenu.gameObject.SetActive(true);
		MenuAwal.gameObject.SetActive(false);
		BackgroundPlay.GetComponent<Image>().sprite = gambarBackgroundPlay[1];
	}

	/// <summary>
	/// Acts only while bKlik and bMouse both parse to 0; a non-numeric value in either throws
	/// FormatException. Parsing also accepts forms such as "00", which the string comparisons
	/// elsewhere treat as different from "0".
	/// </summary>
	public void UbahColok()
	{
		if (int.Parse(bKlik) == 0 && int.Parse(bMouse) == 0)
		{
			// Cycles A, 2 … 10, J, Q, K and back to A. Any other text is left unchanged, but the
			// sound, post and rescan below still run.
			if (AngkaFull.text == "A")
			{
				AngkaFull.text = "2";
			}
			else if (AngkaFull.text == "2")
			{
				AngkaFull.text = "3";
			}
			else if (AngkaFull.text == "3")
			{
				AngkaFull.text = "4";
			}
			else if (AngkaFull.text == "4")
			{
				AngkaFull.text = "5";
			}
			else if (AngkaFull.text == "5")
			{
				AngkaFull.text = "6";
			}
			else if (AngkaFull.text == "6")
			{
				AngkaFull.text = "7";
			}
			else if (AngkaFull.text == "7")
			{
				AngkaFull.text = "8";
			}
			else if (AngkaFull.text == "8")
			{
				AngkaFull.text = "9";
			}
			else if (AngkaFull.text == "9")
			{
				AngkaFull.text = "10";
			}
			else if (AngkaFull.text == "10")
			{
				AngkaFull.text = "J";
			}
			else if (AngkaFull.text == "J")
			{
				AngkaFull.text = "Q";
			}
			else if (AngkaFull.text == "Q")
			{
				AngkaFull.text = "K";
			}
			else if (AngkaFull.text == "K")
			{
				AngkaFull.text = "A";
			}
			DataGlobal.instance.SoundGantiColok();
			// The coroutine runs synchronously up to its first yield, so the form is built from
			// the new AngkaFull text before scanFullHouse runs.
			StartCoroutine(UpdateColok());
			lbGantiColok = "YA";
			// eScan is set to "0" here, while lanjutBacaKartuLagi2 sets it to "1". It must be set
			// before scanFullHouse so that scan sees the value.
			eScan = "0";
			scanFullHouse();
		}
	}

	/// <summary>
	/// Posts the table number, user name and new AngkaFull value, each passed through
	/// AESEncrypt.Encrypt, to DataStatic.UbahColok. Meja.text is parsed and turned back into a
	/// string, so "07" is sent as "7", and non-numeric table text throws before any request is
	/// made. The response is not read; the using declaration disposes the request once the send
	/// completes.
	/// </summary>
	private IEnumerator UpdateColok()
	{
		var form = new WWWForm();
		form.AddField("meja", AESEncrypt.Encrypt(Convert.ToString(int.Parse(Meja.text))));
		form.AddField("user", AESEncrypt.Encrypt(Username.text));
		form.AddField("colok", AESEncrypt.Encrypt(AngkaFull.text));
		using var uwr = UnityWebRequest.Post(DataStatic.UbahColok, form);
		yield return uwr.SendWebRequest();
	}

	/// <summary>
	/// Idle look: the bet button switches to sprite 3 and the four labels that Merah makes red are
	/// dimmed to warnaGelapMati.
	/// </summary>
	private void Mati()
	{
		ImageTombolBet.sprite = ImageTombolBetSprites[3];
		M1.color = warnaGelapMati;
		M2.color = warnaGelapMati;
		X.color = warnaGelapMati;
		Dua.color = warnaGelapMati;
		// The card flash starts only when FormMain is set. PosisiKartuFlash returns to 0, and
		// KartuFlash then repeats after a 1-second delay every KecepatanBukaanKartuFlash seconds.
		// The IsInvoking guard stops a second repeating invoke from stacking on the first.
		if (FormMain)
		{
			PosisiKartuFlash = 0;
			if (!IsInvoking("KartuFlash"))
			{
				InvokeRepeating("KartuFlash", 1f, KecepatanBukaanKartuFlash);
			}
			FlashAktif = true;
		}
	}

	/// <summary>
	/// Reverses Mati by setting the bet button to sprite 0. The flash teardown (cancel, ResetFlash,
	/// FlashAktif false) runs only if KartuFlash is still invoking; after that the labels turn red
	/// through Merah.
	/// </summary>
	private void Hidup()
	{
		ImageTombolBet.sprite = ImageTombolBetSprites[0];
		if (IsInvoking("KartuFlash"))
		{
			CancelInvoke("KartuFlash");
			ResetFlash();
			FlashAktif = false;
		}
		Merah();
	}

	/// <summary>
	/// Sets the four labels that Mati dims to opaque red. lanjutBacaKartuLagi2 also calls it
	/// directly when cards are revealed.
	/// </summary>
	private void Merah()
	{
		M1.color = new Color32(206, 0, 0, byte.MaxValue);
		M2.color = new Color32(206, 0, 0, byte.MaxValue);
		X.color = new Color32(206, 0, 0, byte.MaxValue);
		Dua.color = new Color32(206, 0, 0, byte.MaxValue);
	}

	/// <summary>
	/// Clears every card sprite and resets its tint to white, so a colour set on a card does not
	/// carry into the next hand.
	/// </summary>
	private void HapusKartu()
	{
		foreach (var spriteRenderer in Kartu)
		{
			spriteRenderer.sprite = null;
			spriteRenderer.color = Color.white;
		}
	}

	/// <summary>
	/// Handles the bet button, routed by bKlik and bMouse. With bKlik "0" and zero credit, it only
	/// shows the idle look, and only when BetSatu is "0" and no flash is running. With non-zero
	/// credit, play() runs for bMouse "0" to "3".
	/// </summary>
	public void bet()
	{
		if (bKlik == "0")
		{
			if (AngkaCredit.text == "0")
			{
				if (BetSatu.text == "0" && !IsInvoking("KartuFlash"))
				{
					Mati();
				}
			}
			else if (bMouse == "0" || bMouse == "1" || bMouse == "2" || bMouse == "3")
			{
				play();
			}
		}
		else if (bKlik == "1")
		{
			// With bKlik "1", the "9", "5" and "8" branches each cancel a pending TimerTakeCoinWin
			// and restore sprite 0 before collecting; any other bMouse value does nothing.
			if (bMouse == "9")
			{
				if (IsInvoking("TimerTakeCoinWin"))
				{
					CancelInvoke("TimerTakeCoinWin");
					ImageTombolBet.sprite = ImageTombolBetSprites[0];
				}
				DataGlobal.instance.SoundWinHarian();
				TombolBigSmall.interactable = false;
				// TimerNilai is scheduled 0.02 s later rather than called at once.
				Invoke("TimerNilai", 0.02f);
			}
			else if (bMouse == "5")
			{
				// bMouse becomes "7" before the delayed Nilaicepat runs. bet has no branch for
				// "7", so further presses during the 0.2 s delay are ignored instead of scheduling
				// Nilaicepat again.
				bMouse = "7";
				if (IsInvoking("TimerTakeCoinWin"))
				{
					CancelInvoke("TimerTakeCoinWin");
					ImageTombolBet.sprite = ImageTombolBetSprites[0];
				}
				DataGlobal.instance.SoundKlikCepat();
				Invoke("Nilaicepat", 0.2f);
			}
			else if (bMouse == "8")
			{
				if (IsInvoking("TimerTakeCoinWin"))
				{
					CancelInvoke("TimerTakeCoinWin");
					ImageTombolBet.sprite = ImageTombolBetSprites[0];
				}
				// Unlike the "5" branch, NilaicepatJP runs at once, with no delay or sound here.
				NilaicepatJP();
			}
		}
	}

	/// <summary>
	/// Hides all ten payout value labels and resets their colour to white, so a highlight from an
	/// earlier result does not show when showing() makes them visible again.
	/// </summary>
	private void ClearHasilPerhitungan()
	{
		NilaiRoyalFlush.gameObject.SetActive(false);
		NilaiAKingOf5.gameObject.SetActive(false);
		NilaiStraightFlush.gameObject.SetActive(false);
		NilaiAKingOf4.gameObject.SetActive(false);
		NilaiFullHouse.gameObject.SetActive(false);
		NilaiFlush.gameObject.SetActive(false);
		NilaiStraight.gameObject.SetActive(false);
		NilaiAKingOf3.gameObject.SetActive(false);
		NilaiPair2.gameObject.SetActive(false);
		NilaiAcePair.gameObject.SetActive(false);
		NilaiRoyalFlush.color = Color.white;
		NilaiAKingOf5.color = Color.white;
		NilaiStraightFlush.color = Color.white;
		NilaiAKingOf4.color = Color.white;
		NilaiFullHouse.color = Color.white;
		NilaiFlush.color = Color.white;
		NilaiStraight.color = Color.white;
		NilaiAKingOf3.color = Color.white;
		NilaiPair2.color = Color.white;
		NilaiAcePair.color = Color.white;
	}
}
