/*
 * Translates between integer item codes and pairs of category and name strings, and derives
 * display text for a code. GetNamePair turns a code into its pair. FindCode turns a pair back into
 * a code, but only within the section chosen by a DirectionKind. FillItems, GetHints and the
 * IsGroup predicates sort a code into text ids, which are resolved through Strings. Every lookup
 * is a chain of equality tests against class members, so the first test that matches wins; these
 * methods write no fields of the class, and unknown input ends in empty strings, -1, false or a
 * fallback text id.
 */
using System.Collections;
namespace App
{
	internal sealed partial class ItemStorage
	{
		/// <summary>
		/// Finds the code by testing each known value in turn and assigns both out parameters
		/// before returning. Several codes share one category and differ only by name. For example,
		/// codes ced3b364a2c8239d0fd6c0a9ebe6b6058 and cebb14699b336224a526fff88bf0ea111 both yield
		/// category c71d482a4d8dffd665a8443eb0cff544a.
		/// </summary>
		public static void GetNamePair(int code, out string category, out string name)
		{
			if (code == ced3b364a2c8239d0fd6c0a9ebe6b6058)
			{
				category = c71d482a4d8dffd665a8443eb0cff544a;
				name = c644394e51a380e30b435970d3872b691;
				return;
			}
			if (code == cebb14699b336224a526fff88bf0ea111)
			{
				category = c71d482a4d8dffd665a8443eb0cff544a;
				name = c1bac3fc842cbd15ef1a3a7361a43384f;
				return;
			}
			if (code == c6ddde67390463e1dfc160f49fd8f796e)
			{
				category = cb4ff8e38d121888661c990aabc45f7a4;
				name = caf38cd32ba6a2ae22264cfcc486cec19;
				return;
			}
			if (code == c8b1480bf8714b25d0d830ae878230af4)
			{
				category = cb078b6d157bf707348c9bf621d1ab4bf;
				name = cbf7602a09c4542027f03da6e7f8a21cc;
				return;
			}
			// None is tested like any other code here. It takes part in FillItems, IsGroupThree
			// and GetHints, so it is a real item and not a marker for absence.
			if (code == None)
			{
				category = cb4ff8e38d121888661c990aabc45f7a4;
				name = c0de1cf743d9e45669c3596e60b5f0bc2;
				return;
			}
			if (code == c579ae006c29c8d4f4cc529507c5ce520)
			{
				category = cb4ff8e38d121888661c990aabc45f7a4;
				name = cdd917da046eca097d65214da3a641a50;
				return;
			}
			if (code == c88c5f2239971a58eaaa6a407a5fa2f30)
			{
				category = cb4ff8e38d121888661c990aabc45f7a4;
				name = cb90cdc5b9d5b761cb643d9db0c946d16;
				return;
			}
			if (code == cfbb193dfced87fe00bbd01a2696a0172)
			{
				category = cb4ff8e38d121888661c990aabc45f7a4;
				name = c4aac52f43189a51ce9b34d411fd7134c;
				return;
			}
			// FindCode maps category c71d482a4d8dffd665a8443eb0cff544a back only to the two names
			// above, so this pair does not lead back to caa720ef7452cce89c51dff52460c7865 under
			// any DirectionKind.
			if (code == caa720ef7452cce89c51dff52460c7865)
			{
				category = c71d482a4d8dffd665a8443eb0cff544a;
				name = cff1572ce1bc6dcde44974abfb1a3dd52;
				return;
			}
			if (code == cacf80c70026c01d95971c50e77945eb2)
			{
				category = c5e9fe3e2b791a09f28540a27c54009ec;
				name = c91db92d079c0b7706069711356cf8fb4;
				return;
			}
			if (code == c2aa75f308f3bfbfc60b7483b0dcecea3)
			{
				category = cb4ff8e38d121888661c990aabc45f7a4;
				name = c8792b09c3a0cd64e12eff170ec749e56;
				return;
			}
			if (code == ce5b0ab9cb92e7dbef834f25a54f2f9eb)
			{
				category = cb4ff8e38d121888661c990aabc45f7a4;
				name = c1124c1e3beb0ff262be2bba2e9590178;
				return;
			}
			if (code == c38281658122138daf5f0b90bc1536de4)
			{
				category = cb4ff8e38d121888661c990aabc45f7a4;
				name = c46d7829cac25148710321682e122d26f;
				return;
			}
			if (code == cf36a7b845ad9256fe82a50b143021e53)
			{
				category = cb4ff8e38d121888661c990aabc45f7a4;
				name = c3e0d70e1a4f35a8516faed02a83172f6;
				return;
			}
			if (code == c5289817ef4771cf27cb0383e9a9abc3f)
			{
				category = cb4ff8e38d121888661c990aabc45f7a4;
				name = c68e51c9304ecfd996792962c074010a4;
				return;
			}
			if (code == c8820fe07fc2ce876cd91fa0e736b53d6)
			{
				category = cb4ff8e38d121888661c990aabc45f7a4;
				name = cc6c94ada42a9e59263db52ce9156bdde;
				return;
			}
			if (code == c3487edf01388a6a8ebe5f0b770553a89)
			{
				category = cb4ff8e38d121888661c990aabc45f7a4;
				name = cd0cd0c3f9e05d97ece900a7ae22852ab;
				return;
			}
			if (code == c9339e76c1ef7d795af981e1b91ba8537)
			{
				category = cb4ff8e38d121888661c990aabc45f7a4;
				name = cbe238a2a45ff2341a24f114289d3eb7f;
				return;
			}
			if (code == c149ce7b9b940f0c7d9f81246c438a405)
			{
				category = cb4ff8e38d121888661c990aabc45f7a4;
				name = c80015de8cdf2f07b3f3b92f0a48a41f7;
				return;
			}
			if (code == c568447c729751f0032e6b3fb1ba7caf2)
			{
				category = cb4ff8e38d121888661c990aabc45f7a4;
				name = cad712d3809c515b3f1340f71592bcb6f;
				return;
			}
			if (code == caae7c51182fc441d21a31227a390205e)
			{
				category = cb4ff8e38d121888661c990aabc45f7a4;
				name = c51b9beaae559e16264887fc50ba78831;
				return;
			}
			if (code == cc23012615cefe993ee6eb0ba69671584)
			{
				category = cb4ff8e38d121888661c990aabc45f7a4;
				name = c2363ae70d73032ae24d8d2d84632d322;
				return;
			}
			if (code == c29917f0b5074fb65d1d666c626c6c77e)
			{
				category = cb4ff8e38d121888661c990aabc45f7a4;
				name = cbcac4585553cb23827d601e74f3e3bb4;
				return;
			}
			if (code == c0c38a06670cefe2ce1c0bd7c84b13418)
			{
				category = c402e9f24c5887a4ba647ca0c8428ccce;
				name = cd1d517073ab525a880320dec40eddfaf;
				return;
			}
			if (code == c1205b8eac32e3893b7d89695c33237a1)
			{
				category = c402e9f24c5887a4ba647ca0c8428ccce;
				name = cc43f4fb84cbe8185115da5a75a3fabd7;
				return;
			}
			if (code == cffa8c1133a31ea6626f567ef7207c544)
			{
				category = c402e9f24c5887a4ba647ca0c8428ccce;
				name = c32c91ab70945a6a439193ea118b776a0;
				return;
			}
			if (code == c5bff5d910b8b6a3c8e19c88a4aad48d5)
			{
				category = c402e9f24c5887a4ba647ca0c8428ccce;
				name = ca787e0e16483a79c6670881a4be6033e;
				return;
			}
			if (code == c5305f1cad187e119dfd83fc722c5f7d7)
			{
				category = c402e9f24c5887a4ba647ca0c8428ccce;
				name = c190fc1f4a876169fd9826caac6e64c05;
				return;
			}
			if (code == c1e655ca4f5d9427f4ed925ccbba7a414)
			{
				category = c77bd95425dc965b7988d4e55e15cecdf;
				name = cfb4ca85983a64c8aa7be7eddc20ab681;
				return;
			}
			if (code == c15bd8740ccdb34b54aba7a8dd550f629)
			{
				category = c77bd95425dc965b7988d4e55e15cecdf;
				name = cc37bf20194bee9736495d5e43605cc86;
				return;
			}
			if (code == ccb6fcbc45a80440deef3ab2d23534ee2)
			{
				category = c09a88aecfd42532dd80cbae6d7fb6093;
				name = ce13d30d93c350df79f846dec9ab24d8c;
				return;
			}
			if (code == c3376bf094ce32fc64bcfcda6cf8df6a3)
			{
				category = c09a88aecfd42532dd80cbae6d7fb6093;
				name = c024e0788b5cc93e0e5df5ea9d9f68e55;
				return;
			}
			if (code == cace2dece942c13dde70ee90a66e3a213)
			{
				category = cc5ca02eb9554395be09544308ab33f41;
				name = c4871b26f8e9ebaf1b483d44106c8bb8a;
				return;
			}
			if (code == c26cee70d20c299d0d0a2359083b76c62)
			{
				category = cc5ca02eb9554395be09544308ab33f41;
				name = c0791757e3bfd5bc8d4125fafd4dfa449;
				return;
			}
			if (code == cbf27ad3e4b4742907020f27bf6c6f7bc)
			{
				category = cc5ca02eb9554395be09544308ab33f41;
				name = cd71ffe1279eea53b092f538ab378624a;
				return;
			}
			if (code == c9f34bc89047614f6cfb0eca24d12ca12)
			{
				category = cc5ca02eb9554395be09544308ab33f41;
				name = c6b066e65484cbf6b2f326b67f33b6666;
				return;
			}
			if (code == c272bc71416783faad788c69ea68f2b3c)
			{
				category = c1c60d776efb43050997bbf1005805ac2;
				name = cc6d65d891f51ccd4bc63e81f2cdacff2;
				return;
			}
			if (code == c99e2d59aa7240ddcac8e3d88e6636004)
			{
				category = ca67072b3ddc6fb86266160a8a687db32;
				name = ce4fdfd1d811ec86322bce26e9700ce1d;
				return;
			}
			if (code == c6ec78e988f4ff352fdb1d239c51d752a)
			{
				category = ca67072b3ddc6fb86266160a8a687db32;
				name = cda255e075c2b1db5c408e6365d6ca1d8;
				return;
			}
			if (code == c498097154c23a7de93768e2769cd012d)
			{
				category = c4cb28eba4a57b7f7f9cee1eab5e45761;
				name = cf184d69b10e238b27fff2bac1b522212;
				return;
			}
			// The pair for this code, and the pair for cad8e9d0b34ef1c3f15466398fcd1597f below,
			// are mapped back by FindCode only in its DirectionKind.Delta section.
			if (code == c547dc0cea37e2637926cf4968c5b9629)
			{
				category = c402e9f24c5887a4ba647ca0c8428ccce;
				name = c36fac4c788202d6bad2e599c08a3df05;
				return;
			}
			if (code == cad8e9d0b34ef1c3f15466398fcd1597f)
			{
				category = c076eebcdb7ed18bd9542a7637ac45459;
				name = c6b4a12af87822b6d661921f67436b97e;
				return;
			}
			if (code == c3022005e239f8e0bab8ebc951c87854e)
			{
				category = cb078b6d157bf707348c9bf621d1ab4bf;
				name = caf1668db620b6f65e73e19d2dab17b92;
				return;
			}
			if (code == c6dc225c51338d5c668725eb216be2170)
			{
				category = cb4ff8e38d121888661c990aabc45f7a4;
				name = c3914c90414a95992ef65cb76a92bdc30;
				return;
			}
			if (code == cb97aaeb8a85b0ebe85f228e66ec13e22)
			{
				category = cb4ff8e38d121888661c990aabc45f7a4;
				name = c47fb86f6e26e6b4618f5c0879b5f464e;
				return;
			}
			if (code == cdd4b10c0d60c8635e46e1ed9f83d4085)
			{
				category = cb4ff8e38d121888661c990aabc45f7a4;
				name = cdcbaf0e560d2820fc81143324936012f;
				return;
			}
			if (code == c37fa50a657c46e93650f255a5c36c9a7)
			{
				category = cb4ff8e38d121888661c990aabc45f7a4;
				name = c260149681d63e958b239ec574a65bc4b;
				return;
			}
			// A code that matches none of the tests still leaves with both out parameters set, to
			// empty strings, so callers must treat an empty category as "unknown" rather than
			// expect an exception.
			category = "";
			name = "";
		}
		/// <summary>
		/// Reverse lookup that first selects a section by kind, then the category, then the name,
		/// and returns -1 if any level finds no match. Round trip:
		/// GetNamePair(c0c38a06670cefe2ce1c0bd7c84b13418) yields
		/// (c402e9f24c5887a4ba647ca0c8428ccce, cd1d517073ab525a880320dec40eddfaf), and
		/// FindCode(Gamma, that pair) returns c0c38a06670cefe2ce1c0bd7c84b13418 again. The same
		/// pair under Alpha returns -1, because each section lists only its own codes.
		/// </summary>
		public static int FindCode(DirectionKind kind, string category, string name)
		{
			// Alpha and Beta share one section. Only the two tests that also check kind ==
			// DirectionKind.Alpha make them differ.
			if (kind == DirectionKind.Alpha || kind == DirectionKind.Beta)
			{
				if (category == c71d482a4d8dffd665a8443eb0cff544a)
				{
					if (name == c644394e51a380e30b435970d3872b691)
					{
						return ced3b364a2c8239d0fd6c0a9ebe6b6058;
					}
					if (name == c1bac3fc842cbd15ef1a3a7361a43384f)
					{
						return cebb14699b336224a526fff88bf0ea111;
					}
					return -1;
				}
				// This category never comes out of GetNamePair, yet it also maps to
				// c6ddde67390463e1dfc160f49fd8f796e. That code can therefore be reached from two
				// different pairs here.
				if (category == c400cb435941ee452fb36bf8873c0fb95)
				{
					if (name == c52e8932b0dbbd207acb5d25aedb21a7c)
					{
						return c6ddde67390463e1dfc160f49fd8f796e;
					}
					return -1;
				}
				if (category == cb4ff8e38d121888661c990aabc45f7a4)
				{
					if (name == c0de1cf743d9e45669c3596e60b5f0bc2)
					{
						return None;
					}
					if (name == cdd917da046eca097d65214da3a641a50)
					{
						return c579ae006c29c8d4f4cc529507c5ce520;
					}
					if (name == caf38cd32ba6a2ae22264cfcc486cec19)
					{
						return c6ddde67390463e1dfc160f49fd8f796e;
					}
					if (name == cb90cdc5b9d5b761cb643d9db0c946d16)
					{
						return c88c5f2239971a58eaaa6a407a5fa2f30;
					}
					// Under Beta this name falls through to the later tests and, with no other
					// match, to -1. Only Alpha can reach cfbb193dfced87fe00bbd01a2696a0172.
					if (kind == DirectionKind.Alpha && name == c4aac52f43189a51ce9b34d411fd7134c)
					{
						return cfbb193dfced87fe00bbd01a2696a0172;
					}
					if (name == c51b9beaae559e16264887fc50ba78831)
					{
						return caae7c51182fc441d21a31227a390205e;
					}
					if (name == c2363ae70d73032ae24d8d2d84632d322)
					{
						return cc23012615cefe993ee6eb0ba69671584;
					}
					if (name == cbcac4585553cb23827d601e74f3e3bb4)
					{
						return c29917f0b5074fb65d1d666c626c6c77e;
					}
					return -1;
				}
				if (category == cb078b6d157bf707348c9bf621d1ab4bf)
				{
					if (name == cbf7602a09c4542027f03da6e7f8a21cc)
					{
						return c8b1480bf8714b25d0d830ae878230af4;
					}
					if (name == caf1668db620b6f65e73e19d2dab17b92)
					{
						return c3022005e239f8e0bab8ebc951c87854e;
					}
					return -1;
				}
				// The Alpha check in this condition keeps Beta out of this category. Under Gamma
				// the same category leads to three other names instead.
				if (kind == DirectionKind.Alpha && category == cc5ca02eb9554395be09544308ab33f41)
				{
					if (name == c6b066e65484cbf6b2f326b67f33b6666)
					{
						return c9f34bc89047614f6cfb0eca24d12ca12;
					}
					return -1;
				}
				return -1;
			}
			if (kind == DirectionKind.Gamma)
			{
				if (category == c5e9fe3e2b791a09f28540a27c54009ec)
				{
					if (name == c91db92d079c0b7706069711356cf8fb4)
					{
						return cacf80c70026c01d95971c50e77945eb2;
					}
					return -1;
				}
				if (category == cb4ff8e38d121888661c990aabc45f7a4)
				{
					if (name == c8792b09c3a0cd64e12eff170ec749e56)
					{
						return c2aa75f308f3bfbfc60b7483b0dcecea3;
					}
					if (name == cc6c94ada42a9e59263db52ce9156bdde)
					{
						return c8820fe07fc2ce876cd91fa0e736b53d6;
					}
					if (name == cd0cd0c3f9e05d97ece900a7ae22852ab)
					{
						return c3487edf01388a6a8ebe5f0b770553a89;
					}
					if (name == c1124c1e3beb0ff262be2bba2e9590178)
					{
						return ce5b0ab9cb92e7dbef834f25a54f2f9eb;
					}
					if (name == c46d7829cac25148710321682e122d26f)
					{
						return c38281658122138daf5f0b90bc1536de4;
					}
					if (name == c3e0d70e1a4f35a8516faed02a83172f6)
					{
						return cf36a7b845ad9256fe82a50b143021e53;
					}
					if (name == c68e51c9304ecfd996792962c074010a4)
					{
						return c5289817ef4771cf27cb0383e9a9abc3f;
					}
					if (name == cbe238a2a45ff2341a24f114289d3eb7f)
					{
						return c9339e76c1ef7d795af981e1b91ba8537;
					}
					if (name == c80015de8cdf2f07b3f3b92f0a48a41f7)
					{
						return c149ce7b9b940f0c7d9f81246c438a405;
					}
					if (name == cad712d3809c515b3f1340f71592bcb6f)
					{
						return c568447c729751f0032e6b3fb1ba7caf2;
					}
					if (name == c3914c90414a95992ef65cb76a92bdc30)
					{
						return c6dc225c51338d5c668725eb216be2170;
					}
					if (name == c47fb86f6e26e6b4618f5c0879b5f464e)
					{
						return cb97aaeb8a85b0ebe85f228e66ec13e22;
					}
					if (name == cdcbaf0e560d2820fc81143324936012f)
					{
						return cdd4b10c0d60c8635e46e1ed9f83d4085;
					}
					if (name == c260149681d63e958b239ec574a65bc4b)
					{
						return c37fa50a657c46e93650f255a5c36c9a7;
					}
					return -1;
				}
				if (category == c402e9f24c5887a4ba647ca0c8428ccce)
				{
					// Two names lead to the same code. GetNamePair returns only
					// cc43f4fb84cbe8185115da5a75a3fabd7 for it, so a pair built with
					// c5666a1865bdaafb9baa93db8ec7ca6a6 comes back with the other name after a
					// round trip.
					if (name == c5666a1865bdaafb9baa93db8ec7ca6a6 || name == cc43f4fb84cbe8185115da5a75a3fabd7)
					{
						return c1205b8eac32e3893b7d89695c33237a1;
					}
					if (name == c32c91ab70945a6a439193ea118b776a0)
					{
						return cffa8c1133a31ea6626f567ef7207c544;
					}
					if (name == ca787e0e16483a79c6670881a4be6033e)
					{
						return c5bff5d910b8b6a3c8e19c88a4aad48d5;
					}
					if (name == c190fc1f4a876169fd9826caac6e64c05)
					{
						return c5305f1cad187e119dfd83fc722c5f7d7;
					}
					if (name == cd1d517073ab525a880320dec40eddfaf)
					{
						return c0c38a06670cefe2ce1c0bd7c84b13418;
					}
					return -1;
				}
				if (category == c77bd95425dc965b7988d4e55e15cecdf)
				{
					if (name == cfb4ca85983a64c8aa7be7eddc20ab681)
					{
						return c1e655ca4f5d9427f4ed925ccbba7a414;
					}
					if (name == cc37bf20194bee9736495d5e43605cc86)
					{
						return c15bd8740ccdb34b54aba7a8dd550f629;
					}
					return -1;
				}
				if (category == c09a88aecfd42532dd80cbae6d7fb6093)
				{
					if (name == ce13d30d93c350df79f846dec9ab24d8c)
					{
						return ccb6fcbc45a80440deef3ab2d23534ee2;
					}
					if (name == c024e0788b5cc93e0e5df5ea9d9f68e55)
					{
						return c3376bf094ce32fc64bcfcda6cf8df6a3;
					}
					return -1;
				}
				if (category == cc5ca02eb9554395be09544308ab33f41)
				{
					if (name == c4871b26f8e9ebaf1b483d44106c8bb8a)
					{
						return cace2dece942c13dde70ee90a66e3a213;
					}
					if (name == c0791757e3bfd5bc8d4125fafd4dfa449)
					{
						return c26cee70d20c299d0d0a2359083b76c62;
					}
					if (name == cd71ffe1279eea53b092f538ab378624a)
					{
						return cbf27ad3e4b4742907020f27bf6c6f7bc;
					}
					return -1;
				}
				if (category == c1c60d776efb43050997bbf1005805ac2)
				{
					if (name == cc6d65d891f51ccd4bc63e81f2cdacff2)
					{
						return c272bc71416783faad788c69ea68f2b3c;
					}
					return -1;
				}
				if (category == ca67072b3ddc6fb86266160a8a687db32)
				{
					if (name == ce4fdfd1d811ec86322bce26e9700ce1d)
					{
						return c99e2d59aa7240ddcac8e3d88e6636004;
					}
					if (name == cda255e075c2b1db5c408e6365d6ca1d8)
					{
						return c6ec78e988f4ff352fdb1d239c51d752a;
					}
					return -1;
				}
				if (category == c4cb28eba4a57b7f7f9cee1eab5e45761)
				{
					if (name == cf184d69b10e238b27fff2bac1b522212)
					{
						return c498097154c23a7de93768e2769cd012d;
					}
					return -1;
				}
				return -1;
			}
			// The Delta section holds just two pairs, one for each code that only this kind can
			// produce.
			if (kind == DirectionKind.Delta)
			{
				if (category == c402e9f24c5887a4ba647ca0c8428ccce)
				{
					if (name == c36fac4c788202d6bad2e599c08a3df05)
					{
						return c547dc0cea37e2637926cf4968c5b9629;
					}
					return -1;
				}
				if (category == c076eebcdb7ed18bd9542a7637ac45459)
				{
					if (name == c6b4a12af87822b6d661921f67436b97e)
					{
						return cad8e9d0b34ef1c3f15466398fcd1597f;
					}
					return -1;
				}
				return -1;
			}
			// Reached for any kind other than Alpha, Beta, Gamma or Delta.
			return -1;
		}
		/// <summary>
		/// Replaces the whole contents of items with exactly one BindingData. Its Name comes from
		/// the text id chosen for the code, and its MinValue and MaxValue are both 0. A null list
		/// throws at the Clear call.
		/// </summary>
		public static void FillItems(int code, ArrayList items)
		{
			// Clearing first makes the list hold only this code's entry, even if the caller reuses
			// it.
			items.Clear();
			int textId;
			// The codes in IsGroupOne and IsGroupTwo, and the two codes here, all end with text id
			// 83205 through these three branches.
			if (code == ced3b364a2c8239d0fd6c0a9ebe6b6058 || code == cebb14699b336224a526fff88bf0ea111)
			{
				textId = 83205;
			}
			else if (code == c6ddde67390463e1dfc160f49fd8f796e || code == c8b1480bf8714b25d0d830ae878230af4)
			{
				textId = 83205;
			}
			else if (code == None)
			{
				textId = 83226;
			}
			else if (code == c579ae006c29c8d4f4cc529507c5ce520)
			{
				textId = 83249;
			}
			else if (code == c88c5f2239971a58eaaa6a407a5fa2f30)
			{
				textId = 83272;
			}
			else if (code == caae7c51182fc441d21a31227a390205e || code == cc23012615cefe993ee6eb0ba69671584 || code == c3022005e239f8e0bab8ebc951c87854e)
			{
				textId = 83205;
			}
			else if (code == c29917f0b5074fb65d1d666c626c6c77e)
			{
				textId = 83295;
			}
			else if (code == cfbb193dfced87fe00bbd01a2696a0172)
			{
				textId = 83318;
			}
			else if (code == c9f34bc89047614f6cfb0eca24d12ca12)
			{
				textId = 83357;
			}
			else
			{
				// The fallback also covers codes that GetNamePair knows, for example
				// c0c38a06670cefe2ce1c0bd7c84b13418, so a known code does not guarantee its own
				// text.
				textId = 83372;
			}
			BindingData item = default(BindingData);
			// The text is fetched on each call. Nothing is cached between calls.
			item.Name = Strings.c34411597271e32c89fa5d352818c5e6d(textId);
			item.MinValue = 0;
			item.MaxValue = 0;
			items.Add(item);
		}
		/// <summary>
		/// The same two codes take the second branch of FillItems. Only the first of them gets
		/// hints from GetHints.
		/// </summary>
		public static bool IsGroupOne(int code)
		{
			return code == c6ddde67390463e1dfc160f49fd8f796e || code == c8b1480bf8714b25d0d830ae878230af4;
		}
		/// <summary>
		/// Exactly the three codes that the group-two branch of FillItems maps to text id 83205.
		/// </summary>
		public static bool IsGroupTwo(int code)
		{
			return code == caae7c51182fc441d21a31227a390205e || code == cc23012615cefe993ee6eb0ba69671584 || code == c3022005e239f8e0bab8ebc951c87854e;
		}
		/// <summary>
		/// The same two codes that the first branch of GetHints tests, so a true result here means
		/// both hints are filled.
		/// </summary>
		public static bool IsGroupThree(int code)
		{
			return code == None || code == c88c5f2239971a58eaaa6a407a5fa2f30;
		}
		/// <summary>
		/// The same two codes as the last branch of GetHints. They share the first hint, 83391,
		/// with group three but get a different second hint.
		/// </summary>
		public static bool IsGroupFour(int code)
		{
			return code == c579ae006c29c8d4f4cc529507c5ce520 || code == c29917f0b5074fb65d1d666c626c6c77e;
		}
		/// <summary>
		/// Picks two hint texts for a code. The groups overlap with IsGroupThree and IsGroupFour,
		/// and one code of IsGroupOne gets its own pair. Example: code None gives the texts for
		/// 83391 and 83402, while c8b1480bf8714b25d0d830ae878230af4 matches no branch and returns
		/// two empty strings.
		/// </summary>
		public static void GetHints(int code, out string first, out string second)
		{
			// Both out parameters are set up front, so every path, including the final branch that
			// has no return, leaves them assigned and unmatched codes get empty strings.
			first = "";
			second = "";
			if (code == None || code == c88c5f2239971a58eaaa6a407a5fa2f30)
			{
				first = Strings.c34411597271e32c89fa5d352818c5e6d(83391);
				second = Strings.c34411597271e32c89fa5d352818c5e6d(83402);
				return;
			}
			// Only this code of IsGroupOne gets hints. The other code in that group,
			// c8b1480bf8714b25d0d830ae878230af4, keeps the empty defaults.
			if (code == c6ddde67390463e1dfc160f49fd8f796e)
			{
				first = Strings.c34411597271e32c89fa5d352818c5e6d(83413);
				second = Strings.c34411597271e32c89fa5d352818c5e6d(83424);
				return;
			}
			// This is the last test, so control falls off the end of the method afterwards. Its
			// result stays only because nothing is assigned after it.
			if (code == c579ae006c29c8d4f4cc529507c5ce520 || code == c29917f0b5074fb65d1d666c626c6c77e)
			{
				first = Strings.c34411597271e32c89fa5d352818c5e6d(83391);
				second = Strings.c34411597271e32c89fa5d352818c5e6d(83435);
			}
		}
	}
}
