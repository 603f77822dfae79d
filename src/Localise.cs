/*
 * Holds the game's UI strings as static fields and fills them for one language when Start runs.
 * Start reads a language code and a locale ID from PreciseLocale, trimming the ID to seven
 * characters, or takes both from TestLanguage when Testing is set. It then overwrites every string
 * with the set for the matching language. Anything outside the eleven supported languages gets
 * English, with Language forced to "en". GetText and GetSize read Language, LanguageID and these
 * strings, so whatever they read before Start runs is the English initial values and null language
 * fields.
 */
using UnityEngine;

public class Localise : MonoBehaviour {

	/// <summary>
	/// Initial values are the English text, used by any reader that runs before Start. The fields
	/// are static, so every instance shares one set, and each Localise instance rewrites it again
	/// in its own Start.
	/// </summary>
	public static string Best = "best";
	public static string Levels = "levels";
	public static string Points = "points";
	public static string Gameover = "gameover";
	public static string FinalPoints = "final points";
	public static string LevelSelect = "level select";
	public static string LevelFailed = "level failed";
	public static string SkipLevel = "skip level?";
	public static string WatchToSkip = "watch a video to skip level?";
	public static string LevelComplete = "level complete";
	public static string Continue = "continue?";
	public static string WatchToContinue = "watch a video to continue?";
	public static string LevelModeUnlocked = "level mode unlocked!";
	public static string WelcomeToColorAttack = "welcome to 'color attack!'";
	public static string HoldLeftRightTut = "hold left or right to rotate the colored shape";
	public static string MatchColorToDot = "match the color to the incoming dot";
	public static string WrongColorHit = "wrong color hit";
	public static string TryThatAgain = "you'll need to try that again";
	public static string BetweenRounds = "between rounds rotate the shape to allow the white dot to the centre";
	public static string WhiteMustHitCenter = "the white dot must hit the center";
	public static string TryWhiteAgain = "let's try that again";
	public static string WellDoneReady = "well done, you are ready to begin!";
	public static string Play = "Play";

	/// <summary>
	/// Language code from PreciseLocale.GetLanguage, or the test value. The blocks below test it
	/// for en, de, fr, it, es, ru, ko and ja. It stays null until Start runs, so until then GetSize
	/// uses SmallSize and GetText keeps the default font.
	/// </summary>
	public static string Language;
	/// <summary>
	/// Locale ID cut to at most seven characters. Only the pt_BR, zh_Hans and zh_Hant checks read
	/// it, which separates Brazilian Portuguese and the two Chinese scripts from their bare
	/// language codes.
	/// </summary>
	public static string LanguageID;

	/// <summary>
	/// Length of the untrimmed ID. Like newString and oldString it is public, so the values Start
	/// worked with are visible in the inspector.
	/// </summary>
	public int StringLength;

	public string newString = string.Empty;
	public string oldString = string.Empty;

	/// <summary>
	/// Each value names the code that the test switch copies into both Language and LanguageID.
	/// </summary>
	public enum State {en, de, fr, it, es, pt_BR, ru, zh_Hans, zh_Hant, ko, ja};
	public State TestLanguage;
	/// <summary>
	/// When true, the device language code is ignored and TestLanguage decides, though the locale
	/// ID is still read and trimmed first.
	/// </summary>
	public bool Testing;

	void Start() {
		
		// Read before the Testing check, so this call and the trimming run in both modes.
		oldString = PreciseLocale.GetLanguageID();

		StringLength = oldString.Length;

		// Substring(0, 7) needs at least seven characters, so shorter IDs, including an empty one,
		// are kept whole. For example, a ten-character zh_Hans_CN becomes zh_Hans, while pt_BR
		// stays pt_BR. An ID must therefore be exactly pt_BR to match that check below.
		if (StringLength >= 7) {
			newString = oldString.Substring (0, 7);
		} else {
			newString = oldString;
		}

		if (Testing == false) {
			Language = PreciseLocale.GetLanguage ();
			LanguageID = newString;
		} else {

			// Test mode gives both fields the same code, so the Language checks and the LanguageID
			// checks for pt_BR and Chinese all find their block. Every enum value maps to a
			// supported language, so the English fallback never runs in test mode.
			switch (TestLanguage) {
			case State.en: 
				Language = "en";
				LanguageID = "en";
				break;
			case State.de: 
				Language = "de";
				LanguageID = "de";
				break;
			case State.fr: 
				Language = "fr";
				LanguageID = "fr";
				break;
			case State.it: 
				Language = "it";
				LanguageID = "it";
				break;
			case State.es: 
				Language = "es";
				LanguageID = "es";
				break;
			case State.pt_BR: 
				Language = "pt_BR";
				LanguageID = "pt_BR";
				break;
			case State.ru: 
				Language = "ru";
				LanguageID = "ru";
				break;
			case State.zh_Hans:
				Language = "zh_Hans";
				LanguageID = "zh_Hans";
				break;
			case State.zh_Hant:
				Language = "zh_Hant";
				LanguageID = "zh_Hant";
				break;
				case State.ko:
				Language = "ko";
				LanguageID = "ko";
				break;
			case State.ja:
				Language = "ja";
				LanguageID = "ja";
				break;
			}

		}


		// English
		if (Language == "en") {
			// This block runs only when the device code is en, not for the fallback. Its title has
			// no quotes and it spells centre, unlike the initial values.
			Best = "best";
			Levels = "levels";
			Points = "points";
			Gameover = "gameover";
			FinalPoints = "final points";
			LevelSelect = "level select";
			LevelFailed = "level failed";
			SkipLevel = "skip level?";
			WatchToSkip = "watch a video to skip level?";
			LevelComplete = "level complete";
			Continue = "continue?";
			WatchToContinue = "watch a video to continue?";
			LevelModeUnlocked = "level mode unlocked!";
			WelcomeToColorAttack = "welcome to color attack!";
			HoldLeftRightTut = "hold left or right to rotate the colored shape";
			MatchColorToDot = "match the color to the incoming dot";
			WrongColorHit = "wrong color hit";
			TryThatAgain = "you'll need to try that again";
			BetweenRounds = "between rounds rotate the shape to allow the white dot to the centre";
			WhiteMustHitCenter = "the white dot must hit the centre";
			TryWhiteAgain = "let's try that again";
			WellDoneReady = "well done, you are ready to begin!";
			Play = "Play";

		}

		// Deutsch
		if (Language == "de") {
			// Each language block replaces every string, so no text from another language is left
			// behind. The blocks are separate ifs, not else-ifs, so if two conditions ever held
			// together, the later block would win.
			Best = "Beste";
			Levels = "Ebenen";
			Points = "Ergebnis";
			Gameover = "Spiel ist aus";
			FinalPoints = "Endergebnis";
			LevelSelect = "Ebene auswählen";
			LevelFailed = "Level gescheitert";
			SkipLevel = "Überspringen";
			WatchToSkip = "Ein Video ansehen, um das Niveau zu überspringen?";
			LevelComplete = "Level geschafft";
			Continue = "fortsetzen?";
			WatchToContinue = "Ein Video ansehen, um fortzufahren?";
			LevelModeUnlocked = "Level-Modus freigeschaltet!";
			WelcomeToColorAttack = "Willkommen bei color attack!";
			HoldLeftRightTut = "Halten Sie links oder rechts, um die farbige Form zu drehen";
			MatchColorToDot = "Passen die Farbe zum eingehenden Punkt";
			WrongColorHit = "Falsche Farbe getroffen";
			TryThatAgain = "Du musst das nochmal versuchen";
			BetweenRounds = "Zwischen den Runden drehen die Form, um den weißen Punkt in die Mitte zu ermöglichen";
			WhiteMustHitCenter = "Der weiße Punkt muss das Zentrum treffen";
			TryWhiteAgain = "Lass es uns mal wieder versuchen";
			WellDoneReady = "Gut gemacht, du bist bereit zu beginnen!";
			Play = "Spielen";
		}


		// Français
		if (Language == "fr") {
			// French is one of the four languages for which GetText also swaps in its OtherLang
			// font and size.
			Best = "meilleur";
			Levels = "les niveaux";
			Points = "But";
			Gameover = "jeu terminé";
			FinalPoints = "score final";
			LevelSelect = "Sélection de niveau";
			LevelFailed = "niveau échoué";
			SkipLevel = "Sauter un niveau?";
			WatchToSkip = "Regarder une vidéo pour sauter niveau?";
			LevelComplete = "niveau complet";
			Continue = "continuer?";
			WatchToContinue = "Regarder une vidéo pour continuer?";
			LevelModeUnlocked = "Mode niveau déverrouillé!";
			WelcomeToColorAttack = "Bienvenue à 'Color Attack!'";
			HoldLeftRightTut = "Tenez à gauche ou à droite pour faire pivoter la forme colorée";
			MatchColorToDot = "Correspond la couleur au point entrant";
			WrongColorHit = "Mauvais coup de couleur";
			TryThatAgain = "Vous devrez essayer à nouveau";
			BetweenRounds = "Entre les tours, tournez la forme pour permettre au point blanc au centre";
			WhiteMustHitCenter = "Le point blanc doit frapper le centre";
			TryWhiteAgain = "Essayons-le encore";
			WellDoneReady = "Bien fait, vous êtes prêt à commencer!";
			Play = "Jouer";
		}


		// Italiano
		if (Language == "it") {
			// Italian, like Russian, gets no font change in GetText. Like every language other
			// than English, Chinese, Korean and Japanese, it gets SmallSize in GetSize.
			Best = "migliore";
			Levels = "livelli";
			Points = "Punto";
			Gameover = "gioco finito";
			FinalPoints = "punteggio finale";
			LevelSelect = "selezione del livello";
			LevelFailed = "livello fallito";
			SkipLevel = "Skip livello?";
			WatchToSkip = "Guarda un video per saltare il livello?";
			LevelComplete = "livello completato";
			Continue = "Continua?";
			WatchToContinue = "Guarda un video per continuare?";
			LevelModeUnlocked = "Livello sbloccato!";
			WelcomeToColorAttack = "benvenuto a color attack!";
			HoldLeftRightTut = "Tenere premuto a sinistra oa destra per ruotare la forma colorata";
			MatchColorToDot = "Abbinare il colore al punto in entrata";
			WrongColorHit = "Il colore errato ha colpito";
			TryThatAgain = "Dovrai provarlo di nuovo";
			BetweenRounds = "Tra i rotondi ruotare la forma per consentire il punto bianco al centro";
			WhiteMustHitCenter = "Il punto bianco deve colpire il centro";
			TryWhiteAgain = "Provare nuovamente";
			WellDoneReady = "Ben fatto, sei pronto per iniziare!";
			Play = "Giocare";
		}


		// Español
		if (Language == "es") {
			Best = "mejor";
			Levels = "Niveles";
			Points = "Puntuación";
			Gameover = "juego terminado";
			FinalPoints = "puntuación final";
			LevelSelect = "nivel seleccionado";
			LevelFailed = "nivel fracasado";
			SkipLevel = "¿saltar nivel?";
			WatchToSkip = "Ver un video para saltar nivel?";
			LevelComplete = "Nivel completado";
			Continue = "¿continuar?";
			WatchToContinue = "Ver un video para continuar?";
			LevelModeUnlocked = "Nivel desbloqueado!";
			WelcomeToColorAttack = "Bienvenido a color attack!";
			HoldLeftRightTut = "Mantenga izquierda o derecha para girar la forma de color";
			MatchColorToDot = "Hacer coincidir el color con el punto entrante";
			WrongColorHit = "Error de color incorrecto";
			TryThatAgain = "Tendrás que intentarlo de nuevo";
			BetweenRounds = "Entre rondas gire la forma para permitir que el punto blanco al centro";
			WhiteMustHitCenter = "El punto blanco debe golpear el centro";
			TryWhiteAgain = "Vamos a intentarlo de nuevo";
			WellDoneReady = "Bien hecho, usted está listo para comenzar!";
			Play = "Jugar";
		}


		// Português - Brasil
		if (LanguageID == "pt_BR") {
			// Matched on LanguageID rather than Language, so a Portuguese device whose trimmed ID
			// is not exactly pt_BR matches no block and falls through to English.
			Best = "melhor";
			Levels = "Níveis";
			Points = "Ponto";
			Gameover = "fim de jogo";
			FinalPoints = "pontuação final";
			LevelSelect = "seleção de nível";
			LevelFailed = "nível falhado";
			SkipLevel = "pular nível?";
			WatchToSkip = "Assista a um vídeo para ignorar o nível?";
			LevelComplete = "nível completo";
			Continue = "continuar?";
			WatchToContinue = "Assista a um vídeo para continuar?";
			LevelModeUnlocked = "Modo de nível desbloqueado!";
			WelcomeToColorAttack = "bem-vindo ao color attack!";
			HoldLeftRightTut = "Segure a esquerda ou a direita para girar a forma colorida";
			MatchColorToDot = "Combina a cor com o ponto de entrada";
			WrongColorHit = "Hit de cor incorreta";
			TryThatAgain = "Você precisará tentar isso novamente";
			BetweenRounds = "Entre rodadas, gire a forma para permitir que o ponto branco para o centro";
			WhiteMustHitCenter = "O ponto branco deve atingir o centro";
			TryWhiteAgain = "Vamos tentar isso de novo";
			WellDoneReady = "Bem feito, você está pronto para começar!";
			Play = "Toque";
		}


		// Pусский
		if (Language == "ru") {
			// Russian keeps the Text's own font, since GetText swaps fonts only for fr, pt_BR, es
			// and de.
			Best = "Лучший";
			Levels = "уровни";
			Points = "Гол";
			Gameover = "игра закончена";
			FinalPoints = "финальный счет";
			LevelSelect = "выбор уровня";
			LevelFailed = "уровень провален";
			SkipLevel = "пропустить уровень?";
			WatchToSkip = "Смотреть видео, чтобы пропустить уровень?";
			LevelComplete = "уровень пройден";
			Continue = "Продолжать?";
			WatchToContinue = "Смотреть видео, чтобы продолжить?";
			LevelModeUnlocked = "Режим уровня разблокирован!";
			WelcomeToColorAttack = "Добро пожаловать в color attack!";
			HoldLeftRightTut = "Удерживайте влево или вправо, чтобы повернуть цветную форму";
			MatchColorToDot = "Сопоставить цвет с входящей точкой";
			WrongColorHit = "Неправильный цвет попал";
			TryThatAgain = "Вам нужно попробовать это снова";
			BetweenRounds = "Между раундами поворачивайте фигуру, чтобы белая точка была в центре";
			WhiteMustHitCenter = "Белая точка должна попасть в центр";
			TryWhiteAgain = "Давайте попробуем это снова";
			WellDoneReady = "Молодец, вы готовы начать!";
			Play = "Играть";
		}

		// Chinese Simple

		if (LanguageID == "zh_Hans") {
			// Simplified Chinese is matched on LanguageID, so a Chinese device whose trimmed ID is
			// neither zh_Hans nor zh_Hant gets the English fallback.
			Best = "最好"; 
			Levels = "水平";
			Points = "得分了";
			Gameover = "游戏结束";
			FinalPoints = "最终得分";
			LevelSelect = "级别选择";
			LevelFailed = "级别失败";
			SkipLevel = "跳过级别？";
			WatchToSkip = "观看视频跳过级别？";
			LevelComplete = "级别完成";
			Continue = "继续？";
			WatchToContinue = "观看视频以继续吗？";
			LevelModeUnlocked = "级别模式解锁！";
			WelcomeToColorAttack = "欢迎来到 color attack!";
			HoldLeftRightTut = "保持左或右旋转着色形状";
			MatchColorToDot = "将颜色与输入点匹配";
			WrongColorHit = "错色打";
			TryThatAgain = "你需要再次尝试";
			BetweenRounds = "在圆之间旋转形状以允许白点到中心";
			WhiteMustHitCenter = "白点必须撞到中心";
			TryWhiteAgain = "让我们再试一次";
			WellDoneReady = "做得好，你准备开始了！";
			Play = "玩";
		}

		// Chinese Trad

		if (LanguageID == "zh_Hant") {
			// Traditional Chinese shares the Best, Levels, Points and Play strings with the
			// simplified block.
			Best = "最好"; 
			Levels = "水平";
			Points = "得分了";
			Gameover = "遊戲結束";
			FinalPoints = "最終得分";
			LevelSelect = "級別選擇";
			LevelFailed = "級別失敗";
			SkipLevel = "跳過級別？";
			WatchToSkip = "觀看視頻跳過級別？";
			LevelComplete = "級別完成";
			Continue = "繼續？";
			WatchToContinue = "觀看視頻以繼續嗎？";
			LevelModeUnlocked = "級別模式解鎖！";
			WelcomeToColorAttack = "歡迎來到 color attack!";
			HoldLeftRightTut = "保持左或右旋轉著色形狀";
			MatchColorToDot = "將顏色與輸入點匹配";
			WrongColorHit = "錯色打";
			TryThatAgain = "你需要再次嘗試";
			BetweenRounds = "在圓之間旋轉形狀以允許白點到中心";
			WhiteMustHitCenter = "白點必須撞到中心";
			TryWhiteAgain = "讓我們再試一次";
			WellDoneReady = "做得好，你準備開始了！";
			Play = "玩";
		}

		// 한국어

		if (Language == "ko") {
			// Korean, Japanese, English and both Chinese sets are the ones GetSize draws at the
			// Regular size.
			Best = "베스트"; 
			Levels = "수준";
			Points = "점수";
			Gameover = "게임 끝";
			FinalPoints = "최종 점수";
			LevelSelect = "레벨 선택";
			LevelFailed = "실패한 수준";
			SkipLevel = "레벨을 건너 뛸까요?";
			WatchToSkip = "레벨을 건너 뛰는 비디오보기?";
			LevelComplete = "레벨 완료";
			Continue = "잇다?";
			WatchToContinue = "계속하기 위해 비디오보기?";
			LevelModeUnlocked = "레벨 모드 잠금 해제!";
			WelcomeToColorAttack = "에 오신 것을 환영합니다 color attack!";
			HoldLeftRightTut = "색깔이있는 모양을 왼쪽이나 오른쪽으로 돌리십시오.";
			MatchColorToDot = "들어오는 점에 색깔을 매치시킨다.";
			WrongColorHit = "색상이 잘못되었습니다.";
			TryThatAgain = "다시 해봐야 겠어.";
			BetweenRounds = "라운드 사이에 흰색 도트가 중앙을 향하도록 도형을 회전합니다.";
			WhiteMustHitCenter = "흰 점이 중심에 부딪쳐 야합니다.";
			TryWhiteAgain = "다시 해보 죠.";
			WellDoneReady = "잘 했어, 시작할 준비가되었습니다!";
			Play = "놀이";
		}

		// 日本語

		if (Language == "ja") {
			// Japanese is the last block. The fallback below tests each of these codes, so adding
			// a language needs both a block here and a new clause there, or its strings are
			// replaced by English.
			Best = "ベスト"; 
			Levels = "レベル";
			Points = "スコア";
			Gameover = "ゲームオーバー";
			FinalPoints = "最終得点";
			LevelSelect = "レベル選択";
			LevelFailed = "レベルが落ちた";
			SkipLevel = "スキップレベル？";
			WatchToSkip = "レベルをスキップするビデオを見ますか？";
			LevelComplete = "レベル完了";
			Continue = "持続する？";
			WatchToContinue = "ビデオを見続ける？";
			LevelModeUnlocked = "レベルモードが解除されました！";
			WelcomeToColorAttack = "ようこそ color attack!";
			HoldLeftRightTut = "着色された形状を回転させるために左または右に保持する";
			MatchColorToDot = "着信ドットに色を一致させる";
			WrongColorHit = "間違った色ヒット";
			TryThatAgain = "あなたはもう一度それを試す必要があります";
			BetweenRounds = "ラウンド間で白い点が中央にくるように形を回転させる";
			WhiteMustHitCenter = "白い点は中央に当たっていなければならない";
			TryWhiteAgain = "もう一度試してみましょう";
			WellDoneReady = "あなたは始める準備ができています！";
			Play = "遊びます";
		}


		// Runs only when none of the eleven blocks matched, testing the same field for each code
		// as its block does. For example, a device code nl passes every test, so English is
		// written and Language becomes "en", which also makes GetSize use Regular. LanguageID
		// keeps the device value.
		if (Language != "en"
			&& Language != "de" 
			&& Language != "fr"
			&& Language != "it"
			&& Language != "es"
			&& LanguageID != "pt_BR"
			&& Language != "ru" 
			&& LanguageID != "zh_Hans"
			&& LanguageID != "zh_Hant"
			&& Language != "ko"
			&& Language != "ja"
		) {
			

			// English
			Language = "en";
			// The fallback title keeps the quotes that the English block above leaves out, so en
			// devices and unsupported devices see slightly different text.
			Best = "best";
			Levels = "levels";
			Points = "points";
			Gameover = "gameover";
			FinalPoints = "final points";
			LevelSelect = "level select";
			LevelFailed = "level failed";
			SkipLevel = "skip level?";
			WatchToSkip = "watch a video to skip level?";
			LevelComplete = "level complete";
			Continue = "continue?";
			WatchToContinue = "watch a video to continue?";
			LevelModeUnlocked = "level mode unlocked!";
			WelcomeToColorAttack = "welcome to 'color attack!'";
			HoldLeftRightTut = "hold left or right to rotate the colored shape";
			MatchColorToDot = "match the color to the incoming dot";
			WrongColorHit = "wrong color hit";
			TryThatAgain = "you'll need to try that again";
			BetweenRounds = "between rounds rotate the shape to allow the white dot to the centre";
			WhiteMustHitCenter = "the white dot must hit the centre";
			TryWhiteAgain = "let's try that again";
			WellDoneReady = "well done, you are ready to begin!";
			Play = "Play";
		}


	}

}
