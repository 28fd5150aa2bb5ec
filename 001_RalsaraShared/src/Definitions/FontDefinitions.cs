/*
 * Defines a fixed catalogue of 59 fonts, each with a hard-coded Guid Id, a display Name and a
 * UrlName, and lists them all in Items. The static constructor runs after every property
 * initializer below, so it can reference each font even though the fonts are declared later in the
 * file. Items keeps the same alphabetical order as the declarations. Adding a font takes two
 * edits, a new property and a matching entry in the Items list; without the second, the font is
 * reachable only through its property.
 */
using Ralsara.Shared.Domains.Common.Dtos;
using System;
using System.Collections.ObjectModel;

namespace Ralsara.Shared.Definitions;

public static class FontDefinitions
{
	static FontDefinitions()
	{
		// Each of the 59 properties appears here exactly once, in alphabetical Name order from
		// Advent Pro to Work Sans, and the collection expression builds a new ObservableCollection
		// from them.
		Items =
		[
			FontAdventPro,
			FontAlbertSans,
			FontAlumniSans,
			FontAnybody,
			FontArchivo,
			FontAsap,
			FontAzeretMono,
			FontBarlow,
			FontBarlowCondensed,
			FontBarlowSemiCondensed,
			FontBeVietnamPro,
			FontBitter,
			FontChivo,
			FontChivoMono,
			FontEpilogue,
			FontExo,
			FontFiraSans,
			FontFiraSansCondensed,
			FontFiraSansExtraCondensed,
			FontFraunces,
			FontGantari,
			FontGenos,
			FontGeorama,
			FontGrandstander,
			FontGrenze,
			FontHankenGrotesk,
			FontInterTight,
			FontJost,
			FontKanit,
			FontLabrada,
			FontLibreFranklin,
			FontMontserrat,
			FontMontserratAlternates,
			FontMulish,
			FontMuseoModerno,
			FontNotoSans,
			FontNotoSansDisplay,
			FontNotoSerifDisplay,
			FontNunito,
			FontOverpass,
			FontPetrona,
			FontPiazzolla,
			FontPoppins,
			FontPrompt,
			FontPublicSans,
			FontRaleway,
			FontRobotoSerif,
			FontRokkitt,
			FontSaira,
			FontSofiaSans,
			FontSofiaSansCondensed,
			FontSofiaSansSemiCondensed,
			FontTaviraj,
			FontTexturina,
			FontTomorrow,
			FontTourney,
			FontTrirong,
			FontUrbanist,
			FontWorkSans
		];
	}

	/// <summary>
	/// The property is get-only, so the reference cannot be replaced, but ObservableCollection
	/// still allows Add, Remove and Clear and raises CollectionChanged to subscribers for each such
	/// change.
	/// </summary>
	public static ObservableCollection<FontDto> Items { get; }

	/// <summary>
	/// UrlName is Name with each space written as '+', the form a space takes in a URL query
	/// string, so "Advent Pro" becomes "Advent+Pro"; every font in this class follows the same
	/// rule.
	/// </summary>
	public static FontDto FontAdventPro { get; } = new()
	{
		Id = Guid.Parse("95f0f131-39d6-463d-ad76-072e1020fbb2"),
		Name = "Advent Pro",
		UrlName = "Advent+Pro",
	};
	public static FontDto FontAlbertSans { get; } = new()
	{
		Id = Guid.Parse("79a933f4-1b85-4ba3-9f43-655b95cc5f21"),
		Name = "Albert Sans",
		UrlName = "Albert+Sans",
	}; 
	public static FontDto FontAlumniSans { get; } = new()
	{
		Id = Guid.Parse("d9c11817-44c6-4be2-ba9a-11f999340e98"),
		Name = "Alumni Sans",
		UrlName = "Alumni+Sans",
	};
	/// <summary>
	/// Single-word names need no encoding, so here UrlName equals Name exactly: "Anybody" stays
	/// "Anybody".
	/// </summary>
	public static FontDto FontAnybody { get; } = new()
	{
		Id = Guid.Parse("19dfdc57-6c39-41db-98a7-c4f6063ef39e"),
		Name = "Anybody",
		UrlName = "Anybody",
	};
	public static FontDto FontArchivo { get; } = new()
	{
		Id = Guid.Parse("d6e5a08f-e270-4e7d-a406-e4f11189c13c"),
		Name = "Archivo",
		UrlName = "Archivo",
	};
	public static FontDto FontAsap { get; } = new()
	{
		Id = Guid.Parse("3f798570-2681-41b3-afbe-7d967733ac94"),
		Name = "Asap",
		UrlName = "Asap",
	};
	/// <summary>
	/// Guid.Parse runs once, during type initialization, and a malformed Id string would throw
	/// there and make the whole class fail on first use.
	/// </summary>
	public static FontDto FontAzeretMono { get; } = new()
	{
		Id = Guid.Parse("fe3d7472-df4c-412f-9295-9b459d2850b8"),
		Name = "Azeret Mono",
		UrlName = "Azeret+Mono",
	};
	/// <summary>
	/// Barlow, Barlow Condensed and Barlow Semi Condensed are three separate entries, each with its
	/// own Guid, and not variants of one entry.
	/// </summary>
	public static FontDto FontBarlow { get; } = new()
	{
		Id = Guid.Parse("83f70ef3-0c48-42f8-a6e6-3f0967d927f3"),
		Name = "Barlow",
		UrlName = "Barlow",
	};
	public static FontDto FontBarlowCondensed { get; } = new()
	{
		Id = Guid.Parse("8af2f091-8da1-4771-96d2-440c79bf2a09"),
		Name = "Barlow Condensed",
		UrlName = "Barlow+Condensed",
	};
	/// <summary>
	/// Three words give two '+' signs: "Barlow Semi Condensed" yields "Barlow+Semi+Condensed".
	/// </summary>
	public static FontDto FontBarlowSemiCondensed { get; } = new()
	{
		Id = Guid.Parse("6be3e3aa-4612-48cf-bd32-d71e0a502000"),
		Name = "Barlow Semi Condensed",
		UrlName = "Barlow+Semi+Condensed",
	};
	/// <summary>
	/// Name and UrlName are typed out separately, so renaming a font means editing both to keep the
	/// space-to-'+' rule true.
	/// </summary>
	public static FontDto FontBeVietnamPro { get; } = new()
	{
		Id = Guid.Parse("5936482d-e9e9-48f3-a23a-06de7b494ed4"),
		Name = "Be Vietnam Pro",
		UrlName = "Be+Vietnam+Pro",
	};
	public static FontDto FontBitter { get; } = new()
	{
		Id = Guid.Parse("8fe06158-9e4f-4921-8a49-99aef5e7dfd4"),
		Name = "Bitter",
		UrlName = "Bitter",
	};
	public static FontDto FontChivo { get; } = new()
	{
		Id = Guid.Parse("b6806e0a-dd17-4ff3-b8f7-caeb306e4feb"),
		Name = "Chivo",
		UrlName = "Chivo",
	};
	/// <summary>
	/// This entry sits right after Chivo in Items, because the longer name sorts after its shorter
	/// prefix.
	/// </summary>
	public static FontDto FontChivoMono { get; } = new()
	{
		Id = Guid.Parse("0ad048cf-fcdd-4603-9e3c-55869d0175d6"),
		Name = "Chivo Mono",
		UrlName = "Chivo+Mono",
	};
	public static FontDto FontEpilogue { get; } = new()
	{
		Id = Guid.Parse("ac192707-28f3-4406-99e7-665502f35d94"),
		Name = "Epilogue",
		UrlName = "Epilogue",
	};
	public static FontDto FontExo { get; } = new()
	{
		Id = Guid.Parse("5aa641d2-99fe-4975-9e8d-f23408dea323"),
		Name = "Exo",
		UrlName = "Exo",
	};
	/// <summary>
	/// First of three Fira Sans entries; the Condensed and Extra Condensed entries follow, each one
	/// separate in Items.
	/// </summary>
	public static FontDto FontFiraSans { get; } = new()
	{
		Id = Guid.Parse("5b2815ad-be84-4698-8ed0-eb72d7b140d6"),
		Name = "Fira Sans",
		UrlName = "Fira+Sans",
	};
	public static FontDto FontFiraSansCondensed { get; } = new()
	{
		Id = Guid.Parse("93cd0ee2-4b86-4c9e-bf10-358b53763586"),
		Name = "Fira Sans Condensed",
		UrlName = "Fira+Sans+Condensed",
	};
	/// <summary>
	/// Four words give three '+' signs: "Fira Sans Extra Condensed" becomes
	/// "Fira+Sans+Extra+Condensed".
	/// </summary>
	public static FontDto FontFiraSansExtraCondensed { get; } = new()
	{
		Id = Guid.Parse("8ade98f3-f74c-452e-8695-c9cf197d568b"),
		Name = "Fira Sans Extra Condensed",
		UrlName = "Fira+Sans+Extra+Condensed",
	};
	public static FontDto FontFraunces { get; } = new()
	{
		Id = Guid.Parse("1853879d-0f1e-41f4-8e03-e1d5ec1a8b8d"),
		Name = "Fraunces",
		UrlName = "Fraunces",
	};
	public static FontDto FontGantari { get; } = new()
	{
		Id = Guid.Parse("6504148e-8e2a-4f76-8ca4-113d6e61d675"),
		Name = "Gantari",
		UrlName = "Gantari",
	};
	public static FontDto FontGenos { get; } = new()
	{
		Id = Guid.Parse("1a4930a0-7660-4745-852b-c6c180593ce2"),
		Name = "Genos",
		UrlName = "Genos",
	};
	public static FontDto FontGeorama { get; } = new()
	{
		Id = Guid.Parse("90fa8e2f-dba7-4cb5-b34e-c004b8de9504"),
		Name = "Georama",
		UrlName = "Georama",
	};
	public static FontDto FontGrandstander { get; } = new()
	{
		Id = Guid.Parse("1e1c5eb5-253a-46d9-872f-b97ef7aaaf59"),
		Name = "Grandstander",
		UrlName = "Grandstander",
	};
	public static FontDto FontGrenze { get; } = new()
	{
		Id = Guid.Parse("e2422e17-bfc3-4a7a-916f-57158edf715a"),
		Name = "Grenze",
		UrlName = "Grenze",
	};
	public static FontDto FontHankenGrotesk { get; } = new()
	{
		Id = Guid.Parse("eaeaf030-3e88-4874-8322-f5cd1c0e9e72"),
		Name = "Hanken Grotesk",
		UrlName = "Hanken+Grotesk",
	};
	/// <summary>
	/// Every Guid in this class differs from all the others, so an Id alone tells any two fonts
	/// apart; a new entry needs a fresh Guid.
	/// </summary>
	public static FontDto FontInterTight { get; } = new()
	{
		Id = Guid.Parse("1feb6f69-4363-4dfd-a044-7d9c735ab324"),
		Name = "Inter Tight",
		UrlName = "Inter+Tight",
	};
	public static FontDto FontJost { get; } = new()
	{
		Id = Guid.Parse("ddff7ed6-6081-442e-8de2-b622718e0758"),
		Name = "Jost",
		UrlName = "Jost",
	};
	public static FontDto FontKanit { get; } = new()
	{
		Id = Guid.Parse("5fc14eef-8eea-4436-a708-d495f7c544f0"),
		Name = "Kanit",
		UrlName = "Kanit",
	};
	public static FontDto FontLabrada { get; } = new()
	{
		Id = Guid.Parse("73835e09-7307-4b0e-8ca9-812cc329b9bf"),
		Name = "Labrada",
		UrlName = "Labrada",
	};
	public static FontDto FontLibreFranklin { get; } = new()
	{
		Id = Guid.Parse("9a6a9713-7dac-486b-ae29-6a38eedc7f26"),
		Name = "Libre Franklin",
		UrlName = "Libre+Franklin",
	};
	/// <summary>
	/// Montserrat and Montserrat Alternates are separate entries, and the shorter name comes first
	/// in Items.
	/// </summary>
	public static FontDto FontMontserrat { get; } = new()
	{
		Id = Guid.Parse("adc9168f-9c93-4cc3-97d8-51bce451e6ae"),
		Name = "Montserrat",
		UrlName = "Montserrat",
	};
	public static FontDto FontMontserratAlternates { get; } = new()
	{
		Id = Guid.Parse("016abf3b-99b4-4f3b-9309-786ab2f72b6d"),
		Name = "Montserrat Alternates",
		UrlName = "Montserrat+Alternates",
	};
	public static FontDto FontMulish { get; } = new()
	{
		Id = Guid.Parse("51b3e9f1-e489-405e-a6ed-f3b711bfda29"),
		Name = "Mulish",
		UrlName = "Mulish",
	};
	/// <summary>
	/// The Name has no space even though it joins two words, so UrlName is left identical to it.
	/// </summary>
	public static FontDto FontMuseoModerno { get; } = new()
	{
		Id = Guid.Parse("06773d6d-ca01-49ce-abe5-9e45f5bf66d4"),
		Name = "MuseoModerno",
		UrlName = "MuseoModerno",
	};
	/// <summary>
	/// Three Noto entries come in a row; Noto Sans Display sorts before Noto Serif Display because
	/// "Sans" sorts before "Serif".
	/// </summary>
	public static FontDto FontNotoSans { get; } = new()
	{
		Id = Guid.Parse("3de12ae0-21ee-41a4-a65b-29bc388d8421"),
		Name = "Noto Sans",
		UrlName = "Noto+Sans",
	};
	public static FontDto FontNotoSansDisplay { get; } = new()
	{
		Id = Guid.Parse("e5cb3de4-02b9-4dfc-88b1-ef153de294a4"),
		Name = "Noto Sans Display",
		UrlName = "Noto+Sans+Display",
	};
	public static FontDto FontNotoSerifDisplay { get; } = new()
	{
		Id = Guid.Parse("6b587d67-74ec-420e-95e5-3296e2b2a02a"),
		Name = "Noto Serif Display",
		UrlName = "Noto+Serif+Display",
	};
	public static FontDto FontNunito { get; } = new()
	{
		Id = Guid.Parse("35b05274-38df-44f7-8586-d257adaee31e"),
		Name = "Nunito",
		UrlName = "Nunito",
	};
	public static FontDto FontOverpass { get; } = new()
	{
		Id = Guid.Parse("c1722a96-900a-4cc6-b260-c575816e4886"),
		Name = "Overpass",
		UrlName = "Overpass",
	};
	public static FontDto FontPetrona { get; } = new()
	{
		Id = Guid.Parse("4da53feb-cd20-4ba8-9a1c-ea8684722497"),
		Name = "Petrona",
		UrlName = "Petrona",
	};
	public static FontDto FontPiazzolla { get; } = new()
	{
		Id = Guid.Parse("3069e885-24ce-4ef5-90a3-ef3114b7c658"),
		Name = "Piazzolla",
		UrlName = "Piazzolla",
	};
	public static FontDto FontPoppins { get; } = new()
	{
		Id = Guid.Parse("4224c6cc-d7ae-47dd-8abb-128e29547afd"),
		Name = "Poppins",
		UrlName = "Poppins",
	};
	public static FontDto FontPrompt { get; } = new()
	{
		Id = Guid.Parse("2bb497d4-59de-47d4-9b38-329d10813b25"),
		Name = "Prompt",
		UrlName = "Prompt",
	};
	public static FontDto FontPublicSans { get; } = new()
	{
		Id = Guid.Parse("42a54bda-f5b0-4f91-a28c-6410714a7dab"),
		Name = "Public Sans",
		UrlName = "Public+Sans",
	};
	public static FontDto FontRaleway { get; } = new()
	{
		Id = Guid.Parse("a5c3b73a-7105-4f13-abf5-58afbd2ebb43"),
		Name = "Raleway",
		UrlName = "Raleway",
	};
	/// <summary>
	/// A two-word name joined by a single '+', like the other two-word names in this class.
	/// </summary>
	public static FontDto FontRobotoSerif { get; } = new()
	{
		Id = Guid.Parse("e443a969-cf38-480f-94c4-907f82fc85a6"),
		Name = "Roboto Serif",
		UrlName = "Roboto+Serif",
	};
	public static FontDto FontRokkitt { get; } = new()
	{
		Id = Guid.Parse("57940590-e992-490f-b8db-bb1485ce0c1f"),
		Name = "Rokkitt",
		UrlName = "Rokkitt",
	};
	public static FontDto FontSaira { get; } = new()
	{
		Id = Guid.Parse("744a27cd-063b-4397-b333-4b279e348e43"),
		Name = "Saira",
		UrlName = "Saira",
	};
	/// <summary>
	/// Opens a group of three Sofia Sans entries; Semi Condensed comes last, since "Semi" sorts
	/// after "Condensed".
	/// </summary>
	public static FontDto FontSofiaSans { get; } = new()
	{
		Id = Guid.Parse("d52c2099-3447-4048-a04b-f32f2ca25818"),
		Name = "Sofia Sans",
		UrlName = "Sofia+Sans",
	};
	public static FontDto FontSofiaSansCondensed { get; } = new()
	{
		Id = Guid.Parse("95513996-d39b-4dd6-a454-0596aa35ba11"),
		Name = "Sofia Sans Condensed",
		UrlName = "Sofia+Sans+Condensed",
	};
	public static FontDto FontSofiaSansSemiCondensed { get; } = new()
	{
		Id = Guid.Parse("27a333f6-b326-49fe-afd5-4d47bf23b6f9"),
		Name = "Sofia Sans Semi Condensed",
		UrlName = "Sofia+Sans+Semi+Condensed",
	};
	public static FontDto FontTaviraj { get; } = new()
	{
		Id = Guid.Parse("3634a7ed-e3b1-4fe2-99d0-f7206687e243"),
		Name = "Taviraj",
		UrlName = "Taviraj",
	};
	public static FontDto FontTexturina { get; } = new()
	{
		Id = Guid.Parse("967bc212-047c-4764-a82b-24f1ed8b3965"),
		Name = "Texturina",
		UrlName = "Texturina",
	};
	public static FontDto FontTomorrow { get; } = new()
	{
		Id = Guid.Parse("bdd13724-ebae-4946-b821-1749776b34e7"),
		Name = "Tomorrow",
		UrlName = "Tomorrow",
	};
	public static FontDto FontTourney { get; } = new()
	{
		Id = Guid.Parse("f5df673b-0bff-45fc-8247-a3cefa59d805"),
		Name = "Tourney",
		UrlName = "Tourney",
	};
	public static FontDto FontTrirong { get; } = new()
	{
		Id = Guid.Parse("e28481f1-89ef-44d2-8023-ec8404ef6d68"),
		Name = "Trirong",
		UrlName = "Trirong",
	};
	public static FontDto FontUrbanist { get; } = new()
	{
		Id = Guid.Parse("3e9db69b-1e8b-44ed-91c1-05dbf8585e72"),
		Name = "Urbanist",
		UrlName = "Urbanist",
	};
	/// <summary>
	/// This is the last property and the last entry in Items, so a font added after it must also go
	/// at the matching place in that list.
	/// </summary>
	public static FontDto FontWorkSans { get; } = new()
	{
		Id = Guid.Parse("53c64d44-ff2d-4ad8-80d7-f8a5324217d5"),
		Name = "Work Sans",
		UrlName = "Work+Sans",
	};
}
