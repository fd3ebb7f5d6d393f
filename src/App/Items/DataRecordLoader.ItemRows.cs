/*
 * Appends a fixed table of rows to Records, but only when FeatureFlags.IsEnabled(1736) returns
 * true. Each row is built from four strings fetched by numeric key through
 * FeatureFlags.GetString2, followed by one integer literal. The first string of every row comes
 * from key 6404. The other three keys mostly climb in steps of 4, and key 5776 stands in as the
 * fourth key for many rows. Rows are added in source order with no clearing first, so calling
 * PopulateItemRows twice adds the same 1243 rows again. No code here reads the rows back, sorts
 * them or checks them for duplicates.
 */
using System.Windows.Forms;
using Resources2;

namespace App.Items;

public partial class DataRecordLoader
{
	/// <summary>
	/// Adds all rows in one pass when the flag check passes, and adds nothing otherwise. It takes
	/// no input and returns nothing, so its only effect is on Records.Rows and on whatever the
	/// GetString2 calls do. There is no try/catch: if a lookup or an Add throws partway through,
	/// the rows added before that point stay in Records, and the rows after it are never added.
	/// Because existing rows are not removed first, the caller decides whether Records is empty
	/// beforehand.
	/// </summary>
	private void PopulateItemRows()
	{
		// The whole table hangs on this one boolean call. When it returns false the method returns
		// at once and Records keeps exactly the rows it already had. The check runs once, before
		// the first row, so a flag that changes while rows are being added does not stop the rest
		// from being added.
		if (FeatureFlags.IsEnabled(1736))
		{
			// Every Add in this block takes five values in the same order: the string for key
			// 6404, three strings for keys specific to the row, and an int literal. C# evaluates
			// the four GetString2 calls left to right before Add runs, so a whole row is built
			// before it is added. This first row uses keys 6408, 6412 and 6416, each 4 above the
			// last, and the value 1609.
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(6408), FeatureFlags.GetString2(6412), FeatureFlags.GetString2(6416), 1609);
			// The second key of each new row is usually 12 above the second key of the row before.
			// Here 6420 is 6408 + 12, because the previous row used three fresh keys (6408, 6412,
			// 6416) and the next free one is 6420. When a row takes fewer fresh keys, the step
			// shrinks to 8 or 4, so this spacing is not a fixed rule.
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(6420), FeatureFlags.GetString2(6424), FeatureFlags.GetString2(6428), 1588);
			// This row and the next two share the fifth value 1214, while their three keys are all
			// different. Adjacent rows often share a fifth value, so that value alone does not
			// tell rows apart; only the keys are unique per row.
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(6432), FeatureFlags.GetString2(6436), FeatureFlags.GetString2(6440), 1214);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(6444), FeatureFlags.GetString2(6448), FeatureFlags.GetString2(6452), 1214);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(6456), FeatureFlags.GetString2(6460), FeatureFlags.GetString2(6464), 1214);
			// The value 1282 appears again in three rows much further down. The same fifth value
			// can therefore belong to rows that are far apart in the order of addition.
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(6468), FeatureFlags.GetString2(6472), FeatureFlags.GetString2(6476), 1282);
			// This row and the next two carry 1681. Their second keys are 6480, 6492 and 6504, 12
			// apart as usual, since each of these rows uses three fresh keys.
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(6480), FeatureFlags.GetString2(6484), FeatureFlags.GetString2(6488), 1681);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(6492), FeatureFlags.GetString2(6496), FeatureFlags.GetString2(6500), 1681);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(6504), FeatureFlags.GetString2(6508), FeatureFlags.GetString2(6512), 1681);
			// This row carries 1264 and stands alone between two runs. A single row like this can
			// sit between longer runs that share one value.
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(6516), FeatureFlags.GetString2(6520), FeatureFlags.GetString2(6524), 1264);
			// After this 1461 row come two 1353 rows, one 1451 row and four more 1353 rows. So a
			// run of one value can be broken by a single different value and then pick up again.
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(6528), FeatureFlags.GetString2(6532), FeatureFlags.GetString2(6536), 1461);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(6540), FeatureFlags.GetString2(6544), FeatureFlags.GetString2(6548), 1353);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(6552), FeatureFlags.GetString2(6556), FeatureFlags.GetString2(6560), 1353);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(6564), FeatureFlags.GetString2(6568), FeatureFlags.GetString2(6572), 1451);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(6576), FeatureFlags.GetString2(6580), FeatureFlags.GetString2(6584), 1353);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(6588), FeatureFlags.GetString2(6592), FeatureFlags.GetString2(6596), 1353);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(6600), FeatureFlags.GetString2(6604), FeatureFlags.GetString2(6608), 1353);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(6612), FeatureFlags.GetString2(6616), FeatureFlags.GetString2(6620), 1353);
			// This row and the seven after it all end in 1506, eight rows in a row. Their second
			// keys run from 6624 to 6708 in steps of 12.
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(6624), FeatureFlags.GetString2(6628), FeatureFlags.GetString2(6632), 1506);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(6636), FeatureFlags.GetString2(6640), FeatureFlags.GetString2(6644), 1506);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(6648), FeatureFlags.GetString2(6652), FeatureFlags.GetString2(6656), 1506);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(6660), FeatureFlags.GetString2(6664), FeatureFlags.GetString2(6668), 1506);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(6672), FeatureFlags.GetString2(6676), FeatureFlags.GetString2(6680), 1506);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(6684), FeatureFlags.GetString2(6688), FeatureFlags.GetString2(6692), 1506);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(6696), FeatureFlags.GetString2(6700), FeatureFlags.GetString2(6704), 1506);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(6708), FeatureFlags.GetString2(6712), FeatureFlags.GetString2(6716), 1506);
			// This row and the next share 1600. The two rows after them carry 1498 and 1242 once
			// each.
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(6720), FeatureFlags.GetString2(6724), FeatureFlags.GetString2(6728), 1600);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(6732), FeatureFlags.GetString2(6736), FeatureFlags.GetString2(6740), 1600);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(6744), FeatureFlags.GetString2(6748), FeatureFlags.GetString2(6752), 1498);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(6756), FeatureFlags.GetString2(6760), FeatureFlags.GetString2(6764), 1242);
			// Six rows in a row, this one included, end in 1569. They use second keys 6768 through
			// 6828.
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(6768), FeatureFlags.GetString2(6772), FeatureFlags.GetString2(6776), 1569);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(6780), FeatureFlags.GetString2(6784), FeatureFlags.GetString2(6788), 1569);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(6792), FeatureFlags.GetString2(6796), FeatureFlags.GetString2(6800), 1569);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(6804), FeatureFlags.GetString2(6808), FeatureFlags.GetString2(6812), 1569);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(6816), FeatureFlags.GetString2(6820), FeatureFlags.GetString2(6824), 1569);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(6828), FeatureFlags.GetString2(6832), FeatureFlags.GetString2(6836), 1569);
			// Two rows carry 1658, then one 1496, two 1205, one 1663, two 1329, one 1418, two
			// 1708, one 1459 and two 1253. Single rows and pairs alternate through this stretch.
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(6840), FeatureFlags.GetString2(6844), FeatureFlags.GetString2(6848), 1658);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(6852), FeatureFlags.GetString2(6856), FeatureFlags.GetString2(6860), 1658);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(6864), FeatureFlags.GetString2(6868), FeatureFlags.GetString2(6872), 1496);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(6876), FeatureFlags.GetString2(6880), FeatureFlags.GetString2(6884), 1205);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(6888), FeatureFlags.GetString2(6892), FeatureFlags.GetString2(6896), 1205);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(6900), FeatureFlags.GetString2(6904), FeatureFlags.GetString2(6908), 1663);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(6912), FeatureFlags.GetString2(6916), FeatureFlags.GetString2(6920), 1329);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(6924), FeatureFlags.GetString2(6928), FeatureFlags.GetString2(6932), 1329);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(6936), FeatureFlags.GetString2(6940), FeatureFlags.GetString2(6944), 1418);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(6948), FeatureFlags.GetString2(6952), FeatureFlags.GetString2(6956), 1708);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(6960), FeatureFlags.GetString2(6964), FeatureFlags.GetString2(6968), 1708);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(6972), FeatureFlags.GetString2(6976), FeatureFlags.GetString2(6980), 1459);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(6984), FeatureFlags.GetString2(6988), FeatureFlags.GetString2(6992), 1253);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(6996), FeatureFlags.GetString2(7000), FeatureFlags.GetString2(7004), 1253);
			// This is the first row whose fifth value is 0 even though its fourth key (7016) is
			// fresh and not shared. A zero fifth value here does not go with any special key
			// pattern.
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(7008), FeatureFlags.GetString2(7012), FeatureFlags.GetString2(7016), 0);
			// This row and the next carry 1511. They sit between the zero row above and a long run
			// of zeros below.
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(7020), FeatureFlags.GetString2(7024), FeatureFlags.GetString2(7028), 1511);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(7032), FeatureFlags.GetString2(7036), FeatureFlags.GetString2(7040), 1511);
			// From here, 21 rows in a row end in 0. Nineteen of them use three fresh keys each,
			// and the last two include the first use of the shared key 5776.
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(7044), FeatureFlags.GetString2(7048), FeatureFlags.GetString2(7052), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(7056), FeatureFlags.GetString2(7060), FeatureFlags.GetString2(7064), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(7068), FeatureFlags.GetString2(7072), FeatureFlags.GetString2(7076), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(7080), FeatureFlags.GetString2(7084), FeatureFlags.GetString2(7088), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(7092), FeatureFlags.GetString2(7096), FeatureFlags.GetString2(7100), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(7104), FeatureFlags.GetString2(7108), FeatureFlags.GetString2(7112), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(7116), FeatureFlags.GetString2(7120), FeatureFlags.GetString2(7124), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(7128), FeatureFlags.GetString2(7132), FeatureFlags.GetString2(7136), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(7140), FeatureFlags.GetString2(7144), FeatureFlags.GetString2(7148), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(7152), FeatureFlags.GetString2(7156), FeatureFlags.GetString2(7160), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(7164), FeatureFlags.GetString2(7168), FeatureFlags.GetString2(7172), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(7176), FeatureFlags.GetString2(7180), FeatureFlags.GetString2(7184), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(7188), FeatureFlags.GetString2(7192), FeatureFlags.GetString2(7196), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(7200), FeatureFlags.GetString2(7204), FeatureFlags.GetString2(7208), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(7212), FeatureFlags.GetString2(7216), FeatureFlags.GetString2(7220), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(7224), FeatureFlags.GetString2(7228), FeatureFlags.GetString2(7232), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(7236), FeatureFlags.GetString2(7240), FeatureFlags.GetString2(7244), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(7248), FeatureFlags.GetString2(7252), FeatureFlags.GetString2(7256), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(7260), FeatureFlags.GetString2(7264), FeatureFlags.GetString2(7268), 0);
			// This is the first row whose fourth key is 5776, a key used as the fourth argument by
			// hundreds of later rows. It adds only two fresh keys (7272, 7276), so the next row's
			// second key is 7280, 8 above 7272 rather than 12.
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(7272), FeatureFlags.GetString2(7276), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(7280), FeatureFlags.GetString2(7284), FeatureFlags.GetString2(7288), 0);
			// This row also takes 5776 as its fourth key, yet its fifth value is 1353, not 0. A
			// row that uses 5776 can still carry a non-zero value, so the fourth key cannot stand
			// in for the fifth value.
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(7292), FeatureFlags.GetString2(7296), FeatureFlags.GetString2(5776), 1353);
			// The next seven rows each carry a different value: 1555, 1190, 1372, 1682, 1302, 1625
			// and 1314. No value repeats across them.
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(7300), FeatureFlags.GetString2(7304), FeatureFlags.GetString2(7308), 1555);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(7312), FeatureFlags.GetString2(7316), FeatureFlags.GetString2(7320), 1190);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(7324), FeatureFlags.GetString2(7328), FeatureFlags.GetString2(7332), 1372);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(7336), FeatureFlags.GetString2(7340), FeatureFlags.GetString2(7344), 1682);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(7348), FeatureFlags.GetString2(7352), FeatureFlags.GetString2(7356), 1302);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(7360), FeatureFlags.GetString2(7364), FeatureFlags.GetString2(7368), 1625);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(7372), FeatureFlags.GetString2(7376), FeatureFlags.GetString2(7380), 1314);
			// This row and the seven after it all carry 1175. Every one of them uses three fresh
			// keys, from 7384 up to 7476.
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(7384), FeatureFlags.GetString2(7388), FeatureFlags.GetString2(7392), 1175);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(7396), FeatureFlags.GetString2(7400), FeatureFlags.GetString2(7404), 1175);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(7408), FeatureFlags.GetString2(7412), FeatureFlags.GetString2(7416), 1175);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(7420), FeatureFlags.GetString2(7424), FeatureFlags.GetString2(7428), 1175);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(7432), FeatureFlags.GetString2(7436), FeatureFlags.GetString2(7440), 1175);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(7444), FeatureFlags.GetString2(7448), FeatureFlags.GetString2(7452), 1175);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(7456), FeatureFlags.GetString2(7460), FeatureFlags.GetString2(7464), 1175);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(7468), FeatureFlags.GetString2(7472), FeatureFlags.GetString2(7476), 1175);
			// This row and the next four all use 5776 as the fourth key and 0 as the value. Each
			// adds only two fresh keys, so their second keys climb by 8: 7480, 7488, 7496, 7504,
			// 7512.
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(7480), FeatureFlags.GetString2(7484), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(7488), FeatureFlags.GetString2(7492), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(7496), FeatureFlags.GetString2(7500), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(7504), FeatureFlags.GetString2(7508), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(7512), FeatureFlags.GetString2(7516), FeatureFlags.GetString2(5776), 0);
			// The following rows mix 1433, 1395 and 1181 before the runs of five start. Note that
			// 1433 and 1395 come back later, so these values are not tied to one place in the
			// table.
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(7520), FeatureFlags.GetString2(7524), FeatureFlags.GetString2(7528), 1433);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(7532), FeatureFlags.GetString2(7536), FeatureFlags.GetString2(7540), 1433);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(7544), FeatureFlags.GetString2(7548), FeatureFlags.GetString2(7552), 1395);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(7556), FeatureFlags.GetString2(7560), FeatureFlags.GetString2(7564), 1433);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(7568), FeatureFlags.GetString2(7572), FeatureFlags.GetString2(7576), 1181);
			// Three runs of five come next: 1272 for this row and the four after it, then five
			// rows of 1604, then five of 1395. Each row uses three fresh keys, so the second keys
			// climb by 12 across all fifteen rows.
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(7580), FeatureFlags.GetString2(7584), FeatureFlags.GetString2(7588), 1272);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(7592), FeatureFlags.GetString2(7596), FeatureFlags.GetString2(7600), 1272);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(7604), FeatureFlags.GetString2(7608), FeatureFlags.GetString2(7612), 1272);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(7616), FeatureFlags.GetString2(7620), FeatureFlags.GetString2(7624), 1272);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(7628), FeatureFlags.GetString2(7632), FeatureFlags.GetString2(7636), 1272);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(7640), FeatureFlags.GetString2(7644), FeatureFlags.GetString2(7648), 1604);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(7652), FeatureFlags.GetString2(7656), FeatureFlags.GetString2(7660), 1604);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(7664), FeatureFlags.GetString2(7668), FeatureFlags.GetString2(7672), 1604);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(7676), FeatureFlags.GetString2(7680), FeatureFlags.GetString2(7684), 1604);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(7688), FeatureFlags.GetString2(7692), FeatureFlags.GetString2(7696), 1604);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(7700), FeatureFlags.GetString2(7704), FeatureFlags.GetString2(7708), 1395);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(7712), FeatureFlags.GetString2(7716), FeatureFlags.GetString2(7720), 1395);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(7724), FeatureFlags.GetString2(7728), FeatureFlags.GetString2(7732), 1395);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(7736), FeatureFlags.GetString2(7740), FeatureFlags.GetString2(7744), 1395);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(7748), FeatureFlags.GetString2(7752), FeatureFlags.GetString2(7756), 1395);
			// This row and the next carry 1247. It returns four rows later for four rows more,
			// with 1516, 1400 and 1404 in between.
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(7760), FeatureFlags.GetString2(7764), FeatureFlags.GetString2(7768), 1247);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(7772), FeatureFlags.GetString2(7776), FeatureFlags.GetString2(7780), 1247);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(7784), FeatureFlags.GetString2(7788), FeatureFlags.GetString2(7792), 1516);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(7796), FeatureFlags.GetString2(7800), FeatureFlags.GetString2(7804), 1516);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(7808), FeatureFlags.GetString2(7812), FeatureFlags.GetString2(7816), 1400);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(7820), FeatureFlags.GetString2(7824), FeatureFlags.GetString2(7828), 1404);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(7832), FeatureFlags.GetString2(7836), FeatureFlags.GetString2(7840), 1247);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(7844), FeatureFlags.GetString2(7848), FeatureFlags.GetString2(7852), 1247);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(7856), FeatureFlags.GetString2(7860), FeatureFlags.GetString2(7864), 1247);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(7868), FeatureFlags.GetString2(7872), FeatureFlags.GetString2(7876), 1247);
			// This row carries 1426, then six rows carry different values (1584, 1615, 1379, 1561,
			// 1309, 1479). After them comes a run of six 1426 rows, so one value can frame a
			// stretch of other values.
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(7880), FeatureFlags.GetString2(7884), FeatureFlags.GetString2(7888), 1426);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(7892), FeatureFlags.GetString2(7896), FeatureFlags.GetString2(7900), 1584);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(7904), FeatureFlags.GetString2(7908), FeatureFlags.GetString2(7912), 1615);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(7916), FeatureFlags.GetString2(7920), FeatureFlags.GetString2(7924), 1379);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(7928), FeatureFlags.GetString2(7932), FeatureFlags.GetString2(7936), 1561);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(7940), FeatureFlags.GetString2(7944), FeatureFlags.GetString2(7948), 1309);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(7952), FeatureFlags.GetString2(7956), FeatureFlags.GetString2(7960), 1479);
			// This row and the five after it all carry 1426, six in a row, with second keys 7964
			// through 8024.
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(7964), FeatureFlags.GetString2(7968), FeatureFlags.GetString2(7972), 1426);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(7976), FeatureFlags.GetString2(7980), FeatureFlags.GetString2(7984), 1426);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(7988), FeatureFlags.GetString2(7992), FeatureFlags.GetString2(7996), 1426);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(8000), FeatureFlags.GetString2(8004), FeatureFlags.GetString2(8008), 1426);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(8012), FeatureFlags.GetString2(8016), FeatureFlags.GetString2(8020), 1426);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(8024), FeatureFlags.GetString2(8028), FeatureFlags.GetString2(8032), 1426);
			// Both this row and the next use 5776 with the value 0, so each adds only two fresh
			// keys and the step drops to 8.
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(8036), FeatureFlags.GetString2(8040), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(8044), FeatureFlags.GetString2(8048), FeatureFlags.GetString2(5776), 0);
			// Two rows carry 1462, then thirteen rows in a row end in 0 while still using three
			// fresh keys each. The zero rows here have their own fourth keys rather than 5776.
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(8052), FeatureFlags.GetString2(8056), FeatureFlags.GetString2(8060), 1462);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(8064), FeatureFlags.GetString2(8068), FeatureFlags.GetString2(8072), 1462);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(8076), FeatureFlags.GetString2(8080), FeatureFlags.GetString2(8084), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(8088), FeatureFlags.GetString2(8092), FeatureFlags.GetString2(8096), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(8100), FeatureFlags.GetString2(8104), FeatureFlags.GetString2(8108), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(8112), FeatureFlags.GetString2(8116), FeatureFlags.GetString2(8120), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(8124), FeatureFlags.GetString2(8128), FeatureFlags.GetString2(8132), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(8136), FeatureFlags.GetString2(8140), FeatureFlags.GetString2(8144), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(8148), FeatureFlags.GetString2(8152), FeatureFlags.GetString2(8156), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(8160), FeatureFlags.GetString2(8164), FeatureFlags.GetString2(8168), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(8172), FeatureFlags.GetString2(8176), FeatureFlags.GetString2(8180), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(8184), FeatureFlags.GetString2(8188), FeatureFlags.GetString2(8192), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(8196), FeatureFlags.GetString2(8200), FeatureFlags.GetString2(8204), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(8208), FeatureFlags.GetString2(8212), FeatureFlags.GetString2(8216), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(8220), FeatureFlags.GetString2(8224), FeatureFlags.GetString2(8228), 0);
			// Three single values follow (1318, 1283, 1375), then two 5776 rows and five fresh-key
			// zero rows. These rows show that 0 appears with both kinds of fourth key in one
			// stretch.
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(8232), FeatureFlags.GetString2(8236), FeatureFlags.GetString2(8240), 1318);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(8244), FeatureFlags.GetString2(8248), FeatureFlags.GetString2(8252), 1283);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(8256), FeatureFlags.GetString2(8260), FeatureFlags.GetString2(8264), 1375);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(8268), FeatureFlags.GetString2(8272), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(8276), FeatureFlags.GetString2(8280), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(8284), FeatureFlags.GetString2(8288), FeatureFlags.GetString2(8292), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(8296), FeatureFlags.GetString2(8300), FeatureFlags.GetString2(8304), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(8308), FeatureFlags.GetString2(8312), FeatureFlags.GetString2(8316), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(8320), FeatureFlags.GetString2(8324), FeatureFlags.GetString2(8328), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(8332), FeatureFlags.GetString2(8336), FeatureFlags.GetString2(8340), 0);
			// This row is the only 1515 row, sitting between zero rows on both sides.
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(8344), FeatureFlags.GetString2(8348), FeatureFlags.GetString2(8352), 1515);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(8356), FeatureFlags.GetString2(8360), FeatureFlags.GetString2(8364), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(8368), FeatureFlags.GetString2(8372), FeatureFlags.GetString2(8376), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(8380), FeatureFlags.GetString2(8384), FeatureFlags.GetString2(8388), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(8392), FeatureFlags.GetString2(8396), FeatureFlags.GetString2(8400), 0);
			// This row and the next two carry 1507. Two 1471 rows and five 1308 rows follow. 1507
			// returns much further down, as do 1471 and 1308's neighbours.
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(8404), FeatureFlags.GetString2(8408), FeatureFlags.GetString2(8412), 1507);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(8416), FeatureFlags.GetString2(8420), FeatureFlags.GetString2(8424), 1507);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(8428), FeatureFlags.GetString2(8432), FeatureFlags.GetString2(8436), 1507);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(8440), FeatureFlags.GetString2(8444), FeatureFlags.GetString2(8448), 1471);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(8452), FeatureFlags.GetString2(8456), FeatureFlags.GetString2(8460), 1471);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(8464), FeatureFlags.GetString2(8468), FeatureFlags.GetString2(8472), 1308);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(8476), FeatureFlags.GetString2(8480), FeatureFlags.GetString2(8484), 1308);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(8488), FeatureFlags.GetString2(8492), FeatureFlags.GetString2(8496), 1308);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(8500), FeatureFlags.GetString2(8504), FeatureFlags.GetString2(8508), 1308);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(8512), FeatureFlags.GetString2(8516), FeatureFlags.GetString2(8520), 1308);
			// Two 1331 rows come before six rows in a row that carry 1510.
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(8524), FeatureFlags.GetString2(8528), FeatureFlags.GetString2(8532), 1331);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(8536), FeatureFlags.GetString2(8540), FeatureFlags.GetString2(8544), 1331);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(8548), FeatureFlags.GetString2(8552), FeatureFlags.GetString2(8556), 1510);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(8560), FeatureFlags.GetString2(8564), FeatureFlags.GetString2(8568), 1510);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(8572), FeatureFlags.GetString2(8576), FeatureFlags.GetString2(8580), 1510);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(8584), FeatureFlags.GetString2(8588), FeatureFlags.GetString2(8592), 1510);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(8596), FeatureFlags.GetString2(8600), FeatureFlags.GetString2(8604), 1510);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(8608), FeatureFlags.GetString2(8612), FeatureFlags.GetString2(8616), 1510);
			// Two zero rows separate the 1510 run from three runs of ten. Those runs are 1383 for
			// this row's successors, then 1405, then 1719.
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(8620), FeatureFlags.GetString2(8624), FeatureFlags.GetString2(8628), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(8632), FeatureFlags.GetString2(8636), FeatureFlags.GetString2(8640), 0);
			// This row and the nine after it carry 1383, ten in a row. Their second keys run from
			// 8644 to 8752, 108 apart, which is nine steps of 12.
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(8644), FeatureFlags.GetString2(8648), FeatureFlags.GetString2(8652), 1383);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(8656), FeatureFlags.GetString2(8660), FeatureFlags.GetString2(8664), 1383);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(8668), FeatureFlags.GetString2(8672), FeatureFlags.GetString2(8676), 1383);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(8680), FeatureFlags.GetString2(8684), FeatureFlags.GetString2(8688), 1383);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(8692), FeatureFlags.GetString2(8696), FeatureFlags.GetString2(8700), 1383);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(8704), FeatureFlags.GetString2(8708), FeatureFlags.GetString2(8712), 1383);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(8716), FeatureFlags.GetString2(8720), FeatureFlags.GetString2(8724), 1383);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(8728), FeatureFlags.GetString2(8732), FeatureFlags.GetString2(8736), 1383);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(8740), FeatureFlags.GetString2(8744), FeatureFlags.GetString2(8748), 1383);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(8752), FeatureFlags.GetString2(8756), FeatureFlags.GetString2(8760), 1383);
			// This row and the nine after it carry 1405, ten in a row.
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(8764), FeatureFlags.GetString2(8768), FeatureFlags.GetString2(8772), 1405);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(8776), FeatureFlags.GetString2(8780), FeatureFlags.GetString2(8784), 1405);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(8788), FeatureFlags.GetString2(8792), FeatureFlags.GetString2(8796), 1405);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(8800), FeatureFlags.GetString2(8804), FeatureFlags.GetString2(8808), 1405);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(8812), FeatureFlags.GetString2(8816), FeatureFlags.GetString2(8820), 1405);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(8824), FeatureFlags.GetString2(8828), FeatureFlags.GetString2(8832), 1405);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(8836), FeatureFlags.GetString2(8840), FeatureFlags.GetString2(8844), 1405);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(8848), FeatureFlags.GetString2(8852), FeatureFlags.GetString2(8856), 1405);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(8860), FeatureFlags.GetString2(8864), FeatureFlags.GetString2(8868), 1405);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(8872), FeatureFlags.GetString2(8876), FeatureFlags.GetString2(8880), 1405);
			// This row and the nine after it carry 1719, ten rows with fresh keys 8884 through
			// 8992.
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(8884), FeatureFlags.GetString2(8888), FeatureFlags.GetString2(8892), 1719);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(8896), FeatureFlags.GetString2(8900), FeatureFlags.GetString2(8904), 1719);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(8908), FeatureFlags.GetString2(8912), FeatureFlags.GetString2(8916), 1719);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(8920), FeatureFlags.GetString2(8924), FeatureFlags.GetString2(8928), 1719);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(8932), FeatureFlags.GetString2(8936), FeatureFlags.GetString2(8940), 1719);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(8944), FeatureFlags.GetString2(8948), FeatureFlags.GetString2(8952), 1719);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(8956), FeatureFlags.GetString2(8960), FeatureFlags.GetString2(8964), 1719);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(8968), FeatureFlags.GetString2(8972), FeatureFlags.GetString2(8976), 1719);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(8980), FeatureFlags.GetString2(8984), FeatureFlags.GetString2(8988), 1719);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(8992), FeatureFlags.GetString2(8996), FeatureFlags.GetString2(9000), 1719);
			// Eight zero rows with fresh fourth keys start here. Two zero rows that use 5776
			// follow them.
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(9004), FeatureFlags.GetString2(9008), FeatureFlags.GetString2(9012), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(9016), FeatureFlags.GetString2(9020), FeatureFlags.GetString2(9024), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(9028), FeatureFlags.GetString2(9032), FeatureFlags.GetString2(9036), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(9040), FeatureFlags.GetString2(9044), FeatureFlags.GetString2(9048), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(9052), FeatureFlags.GetString2(9056), FeatureFlags.GetString2(9060), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(9064), FeatureFlags.GetString2(9068), FeatureFlags.GetString2(9072), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(9076), FeatureFlags.GetString2(9080), FeatureFlags.GetString2(9084), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(9088), FeatureFlags.GetString2(9092), FeatureFlags.GetString2(9096), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(9100), FeatureFlags.GetString2(9104), FeatureFlags.GetString2(5776), 0);
			// This row reuses key 9104 as its third argument, the same third key as the row above.
			// So both rows fetch their third value with one key, and this row adds only one fresh
			// key (9108). That is why the next row's second key, 9112, is just 4 higher.
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(9108), FeatureFlags.GetString2(9104), FeatureFlags.GetString2(5776), 0);
			// Four blocks of five rows alternate from here: 1720, then 0, then 1456, then 0 again.
			// Each block uses three fresh keys per row.
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(9112), FeatureFlags.GetString2(9116), FeatureFlags.GetString2(9120), 1720);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(9124), FeatureFlags.GetString2(9128), FeatureFlags.GetString2(9132), 1720);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(9136), FeatureFlags.GetString2(9140), FeatureFlags.GetString2(9144), 1720);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(9148), FeatureFlags.GetString2(9152), FeatureFlags.GetString2(9156), 1720);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(9160), FeatureFlags.GetString2(9164), FeatureFlags.GetString2(9168), 1720);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(9172), FeatureFlags.GetString2(9176), FeatureFlags.GetString2(9180), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(9184), FeatureFlags.GetString2(9188), FeatureFlags.GetString2(9192), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(9196), FeatureFlags.GetString2(9200), FeatureFlags.GetString2(9204), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(9208), FeatureFlags.GetString2(9212), FeatureFlags.GetString2(9216), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(9220), FeatureFlags.GetString2(9224), FeatureFlags.GetString2(9228), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(9232), FeatureFlags.GetString2(9236), FeatureFlags.GetString2(9240), 1456);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(9244), FeatureFlags.GetString2(9248), FeatureFlags.GetString2(9252), 1456);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(9256), FeatureFlags.GetString2(9260), FeatureFlags.GetString2(9264), 1456);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(9268), FeatureFlags.GetString2(9272), FeatureFlags.GetString2(9276), 1456);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(9280), FeatureFlags.GetString2(9284), FeatureFlags.GetString2(9288), 1456);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(9292), FeatureFlags.GetString2(9296), FeatureFlags.GetString2(9300), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(9304), FeatureFlags.GetString2(9308), FeatureFlags.GetString2(9312), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(9316), FeatureFlags.GetString2(9320), FeatureFlags.GetString2(9324), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(9328), FeatureFlags.GetString2(9332), FeatureFlags.GetString2(9336), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(9340), FeatureFlags.GetString2(9344), FeatureFlags.GetString2(9348), 0);
			// Single values follow: 1358, 1541 and 1490, two rows of 1215, and 1591. Zero rows are
			// mixed in with them just after.
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(9352), FeatureFlags.GetString2(9356), FeatureFlags.GetString2(9360), 1358);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(9364), FeatureFlags.GetString2(9368), FeatureFlags.GetString2(9372), 1541);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(9376), FeatureFlags.GetString2(9380), FeatureFlags.GetString2(9384), 1490);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(9388), FeatureFlags.GetString2(9392), FeatureFlags.GetString2(9396), 1215);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(9400), FeatureFlags.GetString2(9404), FeatureFlags.GetString2(9408), 1215);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(9412), FeatureFlags.GetString2(9416), FeatureFlags.GetString2(9420), 1591);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(9424), FeatureFlags.GetString2(9428), FeatureFlags.GetString2(9432), 0);
			// This 1507 row repeats a value first seen in an earlier run of three. It sits between
			// two zero rows.
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(9436), FeatureFlags.GetString2(9440), FeatureFlags.GetString2(9444), 1507);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(9448), FeatureFlags.GetString2(9452), FeatureFlags.GetString2(9456), 0);
			// This row and the next carry 1471. Four rows follow that end in 0, two of them with
			// fresh fourth keys and two with 5776.
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(9460), FeatureFlags.GetString2(9464), FeatureFlags.GetString2(9468), 1471);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(9472), FeatureFlags.GetString2(9476), FeatureFlags.GetString2(9480), 1471);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(9484), FeatureFlags.GetString2(9488), FeatureFlags.GetString2(9492), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(9496), FeatureFlags.GetString2(9500), FeatureFlags.GetString2(9504), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(9508), FeatureFlags.GetString2(9512), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(9516), FeatureFlags.GetString2(9520), FeatureFlags.GetString2(5776), 0);
			// This is the first row where the third and fourth arguments use the same key (9528).
			// Both values are fetched with one key, and the row adds only two fresh keys. Later
			// rows follow this same-key pattern often.
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(9524), FeatureFlags.GetString2(9528), FeatureFlags.GetString2(9528), 1410);
			// Four rows in a row use 5776 with the value 0. Then come one 1514 row and three 1299
			// rows.
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(9532), FeatureFlags.GetString2(9536), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(9540), FeatureFlags.GetString2(9544), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(9548), FeatureFlags.GetString2(9552), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(9556), FeatureFlags.GetString2(9560), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(9564), FeatureFlags.GetString2(9568), FeatureFlags.GetString2(9572), 1514);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(9576), FeatureFlags.GetString2(9580), FeatureFlags.GetString2(9584), 1299);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(9588), FeatureFlags.GetString2(9592), FeatureFlags.GetString2(9596), 1299);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(9600), FeatureFlags.GetString2(9604), FeatureFlags.GetString2(9608), 1299);
			// This row again passes one key (9616) for both its third and fourth arguments, and it
			// carries 1196.
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(9612), FeatureFlags.GetString2(9616), FeatureFlags.GetString2(9616), 1196);
			// Seven rows carry 1545 except the second, which carries 1354. The last of them passes
			// key 9696 twice.
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(9620), FeatureFlags.GetString2(9624), FeatureFlags.GetString2(9628), 1545);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(9632), FeatureFlags.GetString2(9636), FeatureFlags.GetString2(9640), 1354);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(9644), FeatureFlags.GetString2(9648), FeatureFlags.GetString2(9652), 1545);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(9656), FeatureFlags.GetString2(9660), FeatureFlags.GetString2(9664), 1545);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(9668), FeatureFlags.GetString2(9672), FeatureFlags.GetString2(9676), 1545);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(9680), FeatureFlags.GetString2(9684), FeatureFlags.GetString2(9688), 1545);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(9692), FeatureFlags.GetString2(9696), FeatureFlags.GetString2(9696), 1545);
			// Zero rows with fresh and 5776 fourth keys are mixed here: two fresh, one 5776, three
			// fresh, then two 5776.
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(9700), FeatureFlags.GetString2(9704), FeatureFlags.GetString2(9708), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(9712), FeatureFlags.GetString2(9716), FeatureFlags.GetString2(9720), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(9724), FeatureFlags.GetString2(9728), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(9732), FeatureFlags.GetString2(9736), FeatureFlags.GetString2(9740), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(9744), FeatureFlags.GetString2(9748), FeatureFlags.GetString2(9752), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(9756), FeatureFlags.GetString2(9760), FeatureFlags.GetString2(9764), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(9768), FeatureFlags.GetString2(9772), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(9776), FeatureFlags.GetString2(9780), FeatureFlags.GetString2(5776), 0);
			// One 1207 row comes first, then four 1706 rows and then five 5776 zero rows.
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(9784), FeatureFlags.GetString2(9788), FeatureFlags.GetString2(9792), 1207);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(9796), FeatureFlags.GetString2(9800), FeatureFlags.GetString2(9804), 1706);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(9808), FeatureFlags.GetString2(9812), FeatureFlags.GetString2(9816), 1706);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(9820), FeatureFlags.GetString2(9824), FeatureFlags.GetString2(9828), 1706);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(9832), FeatureFlags.GetString2(9836), FeatureFlags.GetString2(9840), 1706);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(9844), FeatureFlags.GetString2(9848), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(9852), FeatureFlags.GetString2(9856), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(9860), FeatureFlags.GetString2(9864), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(9868), FeatureFlags.GetString2(9872), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(9876), FeatureFlags.GetString2(9880), FeatureFlags.GetString2(5776), 0);
			// This row carries 1652, and the next row passes the same fourth key 9892 but carries
			// 1178. Two rows can share a fourth key yet differ in both their fifth values and
			// their other keys.
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(9884), FeatureFlags.GetString2(9888), FeatureFlags.GetString2(9892), 1652);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(9896), FeatureFlags.GetString2(9900), FeatureFlags.GetString2(9892), 1178);
			// This row and the next two continue the 1178 run, so together with the row above
			// there are four 1178 rows. Five 5776 zero rows follow.
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(9904), FeatureFlags.GetString2(9908), FeatureFlags.GetString2(9912), 1178);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(9916), FeatureFlags.GetString2(9920), FeatureFlags.GetString2(9924), 1178);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(9928), FeatureFlags.GetString2(9932), FeatureFlags.GetString2(9936), 1178);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(9940), FeatureFlags.GetString2(9944), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(9948), FeatureFlags.GetString2(9952), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(9956), FeatureFlags.GetString2(9960), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(9964), FeatureFlags.GetString2(9968), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(9972), FeatureFlags.GetString2(9976), FeatureFlags.GetString2(5776), 0);
			// Three zero rows with fresh fourth keys and one 5776 row come before three 1324 rows.
			// Then eight fresh-key zero rows follow.
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(9980), FeatureFlags.GetString2(9984), FeatureFlags.GetString2(9988), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(9992), FeatureFlags.GetString2(9996), FeatureFlags.GetString2(10000), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(10004), FeatureFlags.GetString2(10008), FeatureFlags.GetString2(10012), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(10016), FeatureFlags.GetString2(10020), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(10024), FeatureFlags.GetString2(10028), FeatureFlags.GetString2(10032), 1324);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(10036), FeatureFlags.GetString2(10040), FeatureFlags.GetString2(10044), 1324);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(10048), FeatureFlags.GetString2(10052), FeatureFlags.GetString2(10056), 1324);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(10060), FeatureFlags.GetString2(10064), FeatureFlags.GetString2(10068), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(10072), FeatureFlags.GetString2(10076), FeatureFlags.GetString2(10080), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(10084), FeatureFlags.GetString2(10088), FeatureFlags.GetString2(10092), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(10096), FeatureFlags.GetString2(10100), FeatureFlags.GetString2(10104), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(10108), FeatureFlags.GetString2(10112), FeatureFlags.GetString2(10116), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(10120), FeatureFlags.GetString2(10124), FeatureFlags.GetString2(10128), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(10132), FeatureFlags.GetString2(10136), FeatureFlags.GetString2(10140), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(10144), FeatureFlags.GetString2(10148), FeatureFlags.GetString2(10152), 0);
			// Five same-key rows start here, each passing one key as both third and fourth
			// argument. They carry 1231, 1420, then 1231 three more times.
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(10156), FeatureFlags.GetString2(10160), FeatureFlags.GetString2(10160), 1231);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(10164), FeatureFlags.GetString2(10168), FeatureFlags.GetString2(10168), 1420);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(10172), FeatureFlags.GetString2(10176), FeatureFlags.GetString2(10176), 1231);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(10180), FeatureFlags.GetString2(10184), FeatureFlags.GetString2(10184), 1231);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(10188), FeatureFlags.GetString2(10192), FeatureFlags.GetString2(10192), 1231);
			// A single 1557 row, three 1165 rows and a single 1347 row come next. Then a long 1220
			// run begins.
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(10196), FeatureFlags.GetString2(10200), FeatureFlags.GetString2(10204), 1557);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(10208), FeatureFlags.GetString2(10212), FeatureFlags.GetString2(10216), 1165);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(10220), FeatureFlags.GetString2(10224), FeatureFlags.GetString2(10228), 1165);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(10232), FeatureFlags.GetString2(10236), FeatureFlags.GetString2(10240), 1165);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(10244), FeatureFlags.GetString2(10248), FeatureFlags.GetString2(10252), 1347);
			// This row and the nine after it carry 1220, ten in a row. Two single rows (1419,
			// 1697) then split the run before three more 1220 rows.
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(10256), FeatureFlags.GetString2(10260), FeatureFlags.GetString2(10264), 1220);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(10268), FeatureFlags.GetString2(10272), FeatureFlags.GetString2(10276), 1220);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(10280), FeatureFlags.GetString2(10284), FeatureFlags.GetString2(10288), 1220);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(10292), FeatureFlags.GetString2(10296), FeatureFlags.GetString2(10300), 1220);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(10304), FeatureFlags.GetString2(10308), FeatureFlags.GetString2(10312), 1220);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(10316), FeatureFlags.GetString2(10320), FeatureFlags.GetString2(10324), 1220);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(10328), FeatureFlags.GetString2(10332), FeatureFlags.GetString2(10336), 1220);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(10340), FeatureFlags.GetString2(10344), FeatureFlags.GetString2(10348), 1220);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(10352), FeatureFlags.GetString2(10356), FeatureFlags.GetString2(10360), 1220);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(10364), FeatureFlags.GetString2(10368), FeatureFlags.GetString2(10372), 1220);
			// This row is the 346th the method adds (index 345), and it carries 1419. The next row
			// carries 1697, and then 1220 resumes.
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(10376), FeatureFlags.GetString2(10380), FeatureFlags.GetString2(10384), 1419);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(10388), FeatureFlags.GetString2(10392), FeatureFlags.GetString2(10396), 1697);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(10400), FeatureFlags.GetString2(10404), FeatureFlags.GetString2(10408), 1220);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(10412), FeatureFlags.GetString2(10416), FeatureFlags.GetString2(10420), 1220);
			// This row passes key 10416 as its third argument, the same third key as the row
			// above. The row after it does so too, so three rows share one third key while their
			// fourth keys differ.
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(10424), FeatureFlags.GetString2(10416), FeatureFlags.GetString2(10428), 1220);
			// This row also reuses third key 10416 but carries 1307, not 1220. The shared key does
			// not bring the neighbouring value with it.
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(10432), FeatureFlags.GetString2(10416), FeatureFlags.GetString2(10436), 1307);
			// Five 5776 zero rows start here, followed by eleven zero rows with fresh fourth keys.
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(10440), FeatureFlags.GetString2(10444), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(10448), FeatureFlags.GetString2(10452), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(10456), FeatureFlags.GetString2(10460), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(10464), FeatureFlags.GetString2(10468), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(10472), FeatureFlags.GetString2(10476), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(10480), FeatureFlags.GetString2(10484), FeatureFlags.GetString2(10488), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(10492), FeatureFlags.GetString2(10496), FeatureFlags.GetString2(10500), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(10504), FeatureFlags.GetString2(10508), FeatureFlags.GetString2(10512), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(10516), FeatureFlags.GetString2(10520), FeatureFlags.GetString2(10524), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(10528), FeatureFlags.GetString2(10532), FeatureFlags.GetString2(10536), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(10540), FeatureFlags.GetString2(10544), FeatureFlags.GetString2(10548), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(10552), FeatureFlags.GetString2(10556), FeatureFlags.GetString2(10560), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(10564), FeatureFlags.GetString2(10568), FeatureFlags.GetString2(10572), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(10576), FeatureFlags.GetString2(10580), FeatureFlags.GetString2(10584), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(10588), FeatureFlags.GetString2(10592), FeatureFlags.GetString2(10596), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(10600), FeatureFlags.GetString2(10604), FeatureFlags.GetString2(10608), 0);
			// This row is the only 1209 row. It is surrounded by zero rows.
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(10612), FeatureFlags.GetString2(10616), FeatureFlags.GetString2(10620), 1209);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(10624), FeatureFlags.GetString2(10628), FeatureFlags.GetString2(10632), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(10636), FeatureFlags.GetString2(10640), FeatureFlags.GetString2(10644), 0);
			// This row starts eight rows that each carry a different value: 1315, 1578, 1259,
			// 1554, 1618, 1366, 1294 and 1275.
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(10648), FeatureFlags.GetString2(10652), FeatureFlags.GetString2(10656), 1315);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(10660), FeatureFlags.GetString2(10664), FeatureFlags.GetString2(10668), 1578);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(10672), FeatureFlags.GetString2(10676), FeatureFlags.GetString2(10680), 1259);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(10684), FeatureFlags.GetString2(10688), FeatureFlags.GetString2(10692), 1554);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(10696), FeatureFlags.GetString2(10700), FeatureFlags.GetString2(10704), 1618);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(10708), FeatureFlags.GetString2(10712), FeatureFlags.GetString2(10716), 1366);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(10720), FeatureFlags.GetString2(10724), FeatureFlags.GetString2(10728), 1294);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(10732), FeatureFlags.GetString2(10736), FeatureFlags.GetString2(10740), 1275);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(10744), FeatureFlags.GetString2(10748), FeatureFlags.GetString2(10752), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(10756), FeatureFlags.GetString2(10760), FeatureFlags.GetString2(10764), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(10768), FeatureFlags.GetString2(10772), FeatureFlags.GetString2(10776), 0);
			// Two 1540 rows and a 1294 row come next. 1294 appeared a few rows earlier, so the
			// same value recurs close by.
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(10780), FeatureFlags.GetString2(10784), FeatureFlags.GetString2(10788), 1540);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(10792), FeatureFlags.GetString2(10796), FeatureFlags.GetString2(10800), 1540);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(10804), FeatureFlags.GetString2(10808), FeatureFlags.GetString2(10812), 1294);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(10816), FeatureFlags.GetString2(10820), FeatureFlags.GetString2(10824), 0);
			// This row carries 1388 and is followed by two 1724 rows, then two zero rows.
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(10828), FeatureFlags.GetString2(10832), FeatureFlags.GetString2(10836), 1388);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(10840), FeatureFlags.GetString2(10844), FeatureFlags.GetString2(10848), 1724);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(10852), FeatureFlags.GetString2(10856), FeatureFlags.GetString2(10860), 1724);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(10864), FeatureFlags.GetString2(10868), FeatureFlags.GetString2(10872), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(10876), FeatureFlags.GetString2(10880), FeatureFlags.GetString2(10884), 0);
			// This row and the next three carry 1316, four rows in a row. Three zero rows follow.
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(10888), FeatureFlags.GetString2(10892), FeatureFlags.GetString2(10896), 1316);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(10900), FeatureFlags.GetString2(10904), FeatureFlags.GetString2(10908), 1316);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(10912), FeatureFlags.GetString2(10916), FeatureFlags.GetString2(10920), 1316);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(10924), FeatureFlags.GetString2(10928), FeatureFlags.GetString2(10932), 1316);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(10936), FeatureFlags.GetString2(10940), FeatureFlags.GetString2(10944), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(10948), FeatureFlags.GetString2(10952), FeatureFlags.GetString2(10956), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(10960), FeatureFlags.GetString2(10964), FeatureFlags.GetString2(10968), 0);
			// This row and the next two carry 1282, the same value as a single row near the start
			// of the table.
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(10972), FeatureFlags.GetString2(10976), FeatureFlags.GetString2(10980), 1282);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(10984), FeatureFlags.GetString2(10988), FeatureFlags.GetString2(10992), 1282);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(10996), FeatureFlags.GetString2(11000), FeatureFlags.GetString2(11004), 1282);
			// Eight zero rows start here. The third of them passes key 11036 as both its third and
			// fourth argument while still carrying 0, so the same-key pattern also occurs with a
			// zero value.
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(11008), FeatureFlags.GetString2(11012), FeatureFlags.GetString2(11016), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(11020), FeatureFlags.GetString2(11024), FeatureFlags.GetString2(11028), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(11032), FeatureFlags.GetString2(11036), FeatureFlags.GetString2(11036), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(11040), FeatureFlags.GetString2(11044), FeatureFlags.GetString2(11048), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(11052), FeatureFlags.GetString2(11056), FeatureFlags.GetString2(11060), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(11064), FeatureFlags.GetString2(11068), FeatureFlags.GetString2(11072), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(11076), FeatureFlags.GetString2(11080), FeatureFlags.GetString2(11084), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(11088), FeatureFlags.GetString2(11092), FeatureFlags.GetString2(11096), 0);
			// This row carries 1736, the same number passed to IsEnabled in the check above.
			// Nothing in the code links the two uses.
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(11100), FeatureFlags.GetString2(11104), FeatureFlags.GetString2(11108), 1736);
			// One 1394 row, one zero row, one 1526 row and three zero rows come before three 1729
			// rows.
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(11112), FeatureFlags.GetString2(11116), FeatureFlags.GetString2(11120), 1394);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(11124), FeatureFlags.GetString2(11128), FeatureFlags.GetString2(11132), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(11136), FeatureFlags.GetString2(11140), FeatureFlags.GetString2(11144), 1526);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(11148), FeatureFlags.GetString2(11152), FeatureFlags.GetString2(11156), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(11160), FeatureFlags.GetString2(11164), FeatureFlags.GetString2(11168), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(11172), FeatureFlags.GetString2(11176), FeatureFlags.GetString2(11180), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(11184), FeatureFlags.GetString2(11188), FeatureFlags.GetString2(11192), 1729);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(11196), FeatureFlags.GetString2(11200), FeatureFlags.GetString2(11204), 1729);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(11208), FeatureFlags.GetString2(11212), FeatureFlags.GetString2(11216), 1729);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(11220), FeatureFlags.GetString2(11224), FeatureFlags.GetString2(11228), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(11232), FeatureFlags.GetString2(11236), FeatureFlags.GetString2(11240), 0);
			// This row carries 1638. Three 1267 rows, one 1517 and one 1624 follow before a zero
			// row.
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(11244), FeatureFlags.GetString2(11248), FeatureFlags.GetString2(11252), 1638);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(11256), FeatureFlags.GetString2(11260), FeatureFlags.GetString2(11264), 1267);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(11268), FeatureFlags.GetString2(11272), FeatureFlags.GetString2(11276), 1267);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(11280), FeatureFlags.GetString2(11284), FeatureFlags.GetString2(11288), 1267);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(11292), FeatureFlags.GetString2(11296), FeatureFlags.GetString2(11300), 1517);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(11304), FeatureFlags.GetString2(11308), FeatureFlags.GetString2(11312), 1624);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(11316), FeatureFlags.GetString2(11320), FeatureFlags.GetString2(11324), 0);
			// This row and the next two carry 1172, then six fresh-key zero rows follow.
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(11328), FeatureFlags.GetString2(11332), FeatureFlags.GetString2(11336), 1172);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(11340), FeatureFlags.GetString2(11344), FeatureFlags.GetString2(11348), 1172);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(11352), FeatureFlags.GetString2(11356), FeatureFlags.GetString2(11360), 1172);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(11364), FeatureFlags.GetString2(11368), FeatureFlags.GetString2(11372), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(11376), FeatureFlags.GetString2(11380), FeatureFlags.GetString2(11384), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(11388), FeatureFlags.GetString2(11392), FeatureFlags.GetString2(11396), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(11400), FeatureFlags.GetString2(11404), FeatureFlags.GetString2(11408), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(11412), FeatureFlags.GetString2(11416), FeatureFlags.GetString2(11420), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(11424), FeatureFlags.GetString2(11428), FeatureFlags.GetString2(11432), 0);
			// This row and the next three carry 1660. Thirteen 5776 zero rows follow, each adding
			// only two fresh keys.
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(11436), FeatureFlags.GetString2(11440), FeatureFlags.GetString2(11444), 1660);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(11448), FeatureFlags.GetString2(11452), FeatureFlags.GetString2(11456), 1660);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(11460), FeatureFlags.GetString2(11464), FeatureFlags.GetString2(11468), 1660);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(11472), FeatureFlags.GetString2(11476), FeatureFlags.GetString2(11480), 1660);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(11484), FeatureFlags.GetString2(11488), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(11492), FeatureFlags.GetString2(11496), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(11500), FeatureFlags.GetString2(11504), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(11508), FeatureFlags.GetString2(11512), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(11516), FeatureFlags.GetString2(11520), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(11524), FeatureFlags.GetString2(11528), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(11532), FeatureFlags.GetString2(11536), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(11540), FeatureFlags.GetString2(11544), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(11548), FeatureFlags.GetString2(11552), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(11556), FeatureFlags.GetString2(11560), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(11564), FeatureFlags.GetString2(11568), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(11572), FeatureFlags.GetString2(11576), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(11580), FeatureFlags.GetString2(11584), FeatureFlags.GetString2(5776), 0);
			// Twelve rows from here pass one key as both third and fourth argument. Their values
			// are 1572 twice, 1592, 1607 twice, 0 three times, 1448 twice and 1654 twice.
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(11588), FeatureFlags.GetString2(11592), FeatureFlags.GetString2(11592), 1572);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(11596), FeatureFlags.GetString2(11600), FeatureFlags.GetString2(11600), 1572);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(11604), FeatureFlags.GetString2(11608), FeatureFlags.GetString2(11608), 1592);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(11612), FeatureFlags.GetString2(11616), FeatureFlags.GetString2(11616), 1607);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(11620), FeatureFlags.GetString2(11624), FeatureFlags.GetString2(11624), 1607);
			// This row and the next two pass the same key twice yet carry 0. So a same-key row
			// does not imply a non-zero fifth value.
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(11628), FeatureFlags.GetString2(11632), FeatureFlags.GetString2(11632), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(11636), FeatureFlags.GetString2(11640), FeatureFlags.GetString2(11640), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(11644), FeatureFlags.GetString2(11648), FeatureFlags.GetString2(11648), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(11652), FeatureFlags.GetString2(11656), FeatureFlags.GetString2(11656), 1448);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(11660), FeatureFlags.GetString2(11664), FeatureFlags.GetString2(11664), 1448);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(11668), FeatureFlags.GetString2(11672), FeatureFlags.GetString2(11672), 1654);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(11676), FeatureFlags.GetString2(11680), FeatureFlags.GetString2(11680), 1654);
			// Two 5776 zero rows separate the same-key run above from three more same-key rows
			// carrying 1278.
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(11684), FeatureFlags.GetString2(11688), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(11692), FeatureFlags.GetString2(11696), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(11700), FeatureFlags.GetString2(11704), FeatureFlags.GetString2(11704), 1278);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(11708), FeatureFlags.GetString2(11712), FeatureFlags.GetString2(11712), 1278);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(11716), FeatureFlags.GetString2(11720), FeatureFlags.GetString2(11720), 1278);
			// From here the rows return to three fresh keys each. Their values are 1238, three
			// 1657 rows, 1562, two 1311 rows, 1698, 1712 and then 0.
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(11724), FeatureFlags.GetString2(11728), FeatureFlags.GetString2(11732), 1238);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(11736), FeatureFlags.GetString2(11740), FeatureFlags.GetString2(11744), 1657);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(11748), FeatureFlags.GetString2(11752), FeatureFlags.GetString2(11756), 1657);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(11760), FeatureFlags.GetString2(11764), FeatureFlags.GetString2(11768), 1657);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(11772), FeatureFlags.GetString2(11776), FeatureFlags.GetString2(11780), 1562);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(11784), FeatureFlags.GetString2(11788), FeatureFlags.GetString2(11792), 1311);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(11796), FeatureFlags.GetString2(11800), FeatureFlags.GetString2(11804), 1311);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(11808), FeatureFlags.GetString2(11812), FeatureFlags.GetString2(11816), 1698);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(11820), FeatureFlags.GetString2(11824), FeatureFlags.GetString2(11828), 1712);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(11832), FeatureFlags.GetString2(11836), FeatureFlags.GetString2(11840), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(11844), FeatureFlags.GetString2(11848), FeatureFlags.GetString2(11852), 1268);
			// This row and the next three carry 1739, and four 1342 rows follow. The 1342 rows
			// take second keys 11904 through 11940.
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(11856), FeatureFlags.GetString2(11860), FeatureFlags.GetString2(11864), 1739);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(11868), FeatureFlags.GetString2(11872), FeatureFlags.GetString2(11876), 1739);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(11880), FeatureFlags.GetString2(11884), FeatureFlags.GetString2(11888), 1739);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(11892), FeatureFlags.GetString2(11896), FeatureFlags.GetString2(11900), 1739);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(11904), FeatureFlags.GetString2(11908), FeatureFlags.GetString2(11912), 1342);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(11916), FeatureFlags.GetString2(11920), FeatureFlags.GetString2(11924), 1342);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(11928), FeatureFlags.GetString2(11932), FeatureFlags.GetString2(11936), 1342);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(11940), FeatureFlags.GetString2(11944), FeatureFlags.GetString2(11948), 1342);
			// 1228 appears here and again five rows later, with 1387 and three 1447 rows in
			// between.
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(11952), FeatureFlags.GetString2(11956), FeatureFlags.GetString2(11960), 1228);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(11964), FeatureFlags.GetString2(11968), FeatureFlags.GetString2(11972), 1387);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(11976), FeatureFlags.GetString2(11980), FeatureFlags.GetString2(11984), 1447);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(11988), FeatureFlags.GetString2(11992), FeatureFlags.GetString2(11996), 1447);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(12000), FeatureFlags.GetString2(12004), FeatureFlags.GetString2(12008), 1447);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(12012), FeatureFlags.GetString2(12016), FeatureFlags.GetString2(12020), 1228);
			// This row carries 1433. Then come 1269, two more 1433 rows, and a same-key row
			// (12076) carrying 1304.
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(12024), FeatureFlags.GetString2(12028), FeatureFlags.GetString2(12032), 1433);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(12036), FeatureFlags.GetString2(12040), FeatureFlags.GetString2(12044), 1269);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(12048), FeatureFlags.GetString2(12052), FeatureFlags.GetString2(12056), 1433);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(12060), FeatureFlags.GetString2(12064), FeatureFlags.GetString2(12068), 1433);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(12072), FeatureFlags.GetString2(12076), FeatureFlags.GetString2(12076), 1304);
			// This row is the 501st the method adds (index 500). It carries 1704, followed by
			// seven rows that each have a different value.
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(12080), FeatureFlags.GetString2(12084), FeatureFlags.GetString2(12088), 1704);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(12092), FeatureFlags.GetString2(12096), FeatureFlags.GetString2(12100), 1257);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(12104), FeatureFlags.GetString2(12108), FeatureFlags.GetString2(12112), 1518);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(12116), FeatureFlags.GetString2(12120), FeatureFlags.GetString2(12124), 1707);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(12128), FeatureFlags.GetString2(12132), FeatureFlags.GetString2(12136), 1237);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(12140), FeatureFlags.GetString2(12144), FeatureFlags.GetString2(12148), 1699);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(12152), FeatureFlags.GetString2(12156), FeatureFlags.GetString2(12160), 1233);
			// Three zero rows start here. Then come one 1700 row, two 1486 rows and two more 1700
			// rows.
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(12164), FeatureFlags.GetString2(12168), FeatureFlags.GetString2(12172), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(12176), FeatureFlags.GetString2(12180), FeatureFlags.GetString2(12184), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(12188), FeatureFlags.GetString2(12192), FeatureFlags.GetString2(12196), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(12200), FeatureFlags.GetString2(12204), FeatureFlags.GetString2(12208), 1700);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(12212), FeatureFlags.GetString2(12216), FeatureFlags.GetString2(12220), 1486);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(12224), FeatureFlags.GetString2(12228), FeatureFlags.GetString2(12232), 1486);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(12236), FeatureFlags.GetString2(12240), FeatureFlags.GetString2(12244), 1700);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(12248), FeatureFlags.GetString2(12252), FeatureFlags.GetString2(12256), 1700);
			// This row and the next four carry 1208, five in a row.
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(12260), FeatureFlags.GetString2(12264), FeatureFlags.GetString2(12268), 1208);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(12272), FeatureFlags.GetString2(12276), FeatureFlags.GetString2(12280), 1208);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(12284), FeatureFlags.GetString2(12288), FeatureFlags.GetString2(12292), 1208);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(12296), FeatureFlags.GetString2(12300), FeatureFlags.GetString2(12304), 1208);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(12308), FeatureFlags.GetString2(12312), FeatureFlags.GetString2(12316), 1208);
			// This row carries 1581. Two 1445 rows, 1531, 1320 and 1335 follow, then 1477 three
			// times with a 1200 row among them.
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(12320), FeatureFlags.GetString2(12324), FeatureFlags.GetString2(12328), 1581);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(12332), FeatureFlags.GetString2(12336), FeatureFlags.GetString2(12340), 1445);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(12344), FeatureFlags.GetString2(12348), FeatureFlags.GetString2(12352), 1445);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(12356), FeatureFlags.GetString2(12360), FeatureFlags.GetString2(12364), 1531);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(12368), FeatureFlags.GetString2(12372), FeatureFlags.GetString2(12376), 1320);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(12380), FeatureFlags.GetString2(12384), FeatureFlags.GetString2(12388), 1335);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(12392), FeatureFlags.GetString2(12396), FeatureFlags.GetString2(12400), 1477);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(12404), FeatureFlags.GetString2(12408), FeatureFlags.GetString2(12412), 1477);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(12416), FeatureFlags.GetString2(12420), FeatureFlags.GetString2(12424), 1200);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(12428), FeatureFlags.GetString2(12432), FeatureFlags.GetString2(12436), 1477);
			// Zero rows dominate the next stretch, broken only by single rows carrying 1325, 1702
			// and 1235. All of these rows use fresh fourth keys.
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(12440), FeatureFlags.GetString2(12444), FeatureFlags.GetString2(12448), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(12452), FeatureFlags.GetString2(12456), FeatureFlags.GetString2(12460), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(12464), FeatureFlags.GetString2(12468), FeatureFlags.GetString2(12472), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(12476), FeatureFlags.GetString2(12480), FeatureFlags.GetString2(12484), 1325);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(12488), FeatureFlags.GetString2(12492), FeatureFlags.GetString2(12496), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(12500), FeatureFlags.GetString2(12504), FeatureFlags.GetString2(12508), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(12512), FeatureFlags.GetString2(12516), FeatureFlags.GetString2(12520), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(12524), FeatureFlags.GetString2(12528), FeatureFlags.GetString2(12532), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(12536), FeatureFlags.GetString2(12540), FeatureFlags.GetString2(12544), 1702);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(12548), FeatureFlags.GetString2(12552), FeatureFlags.GetString2(12556), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(12560), FeatureFlags.GetString2(12564), FeatureFlags.GetString2(12568), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(12572), FeatureFlags.GetString2(12576), FeatureFlags.GetString2(12580), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(12584), FeatureFlags.GetString2(12588), FeatureFlags.GetString2(12592), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(12596), FeatureFlags.GetString2(12600), FeatureFlags.GetString2(12604), 1235);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(12608), FeatureFlags.GetString2(12612), FeatureFlags.GetString2(12616), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(12620), FeatureFlags.GetString2(12624), FeatureFlags.GetString2(12628), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(12632), FeatureFlags.GetString2(12636), FeatureFlags.GetString2(12640), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(12644), FeatureFlags.GetString2(12648), FeatureFlags.GetString2(12652), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(12656), FeatureFlags.GetString2(12660), FeatureFlags.GetString2(12664), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(12668), FeatureFlags.GetString2(12672), FeatureFlags.GetString2(12676), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(12680), FeatureFlags.GetString2(12684), FeatureFlags.GetString2(12688), 0);
			// Three single values (1491, 1606, 1412) follow, then three zero rows, two 1273 rows,
			// a zero row and a 1292 row.
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(12692), FeatureFlags.GetString2(12696), FeatureFlags.GetString2(12700), 1491);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(12704), FeatureFlags.GetString2(12708), FeatureFlags.GetString2(12712), 1606);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(12716), FeatureFlags.GetString2(12720), FeatureFlags.GetString2(12724), 1412);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(12728), FeatureFlags.GetString2(12732), FeatureFlags.GetString2(12736), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(12740), FeatureFlags.GetString2(12744), FeatureFlags.GetString2(12748), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(12752), FeatureFlags.GetString2(12756), FeatureFlags.GetString2(12760), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(12764), FeatureFlags.GetString2(12768), FeatureFlags.GetString2(12772), 1273);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(12776), FeatureFlags.GetString2(12780), FeatureFlags.GetString2(12784), 1273);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(12788), FeatureFlags.GetString2(12792), FeatureFlags.GetString2(12796), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(12800), FeatureFlags.GetString2(12804), FeatureFlags.GetString2(12808), 1292);
			// This row and the twelve after it end in 0, thirteen in a row, each still using three
			// fresh keys.
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(12812), FeatureFlags.GetString2(12816), FeatureFlags.GetString2(12820), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(12824), FeatureFlags.GetString2(12828), FeatureFlags.GetString2(12832), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(12836), FeatureFlags.GetString2(12840), FeatureFlags.GetString2(12844), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(12848), FeatureFlags.GetString2(12852), FeatureFlags.GetString2(12856), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(12860), FeatureFlags.GetString2(12864), FeatureFlags.GetString2(12868), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(12872), FeatureFlags.GetString2(12876), FeatureFlags.GetString2(12880), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(12884), FeatureFlags.GetString2(12888), FeatureFlags.GetString2(12892), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(12896), FeatureFlags.GetString2(12900), FeatureFlags.GetString2(12904), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(12908), FeatureFlags.GetString2(12912), FeatureFlags.GetString2(12916), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(12920), FeatureFlags.GetString2(12924), FeatureFlags.GetString2(12928), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(12932), FeatureFlags.GetString2(12936), FeatureFlags.GetString2(12940), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(12944), FeatureFlags.GetString2(12948), FeatureFlags.GetString2(12952), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(12956), FeatureFlags.GetString2(12960), FeatureFlags.GetString2(12964), 0);
			// This row and the five after it carry 1417, six in a row.
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(12968), FeatureFlags.GetString2(12972), FeatureFlags.GetString2(12976), 1417);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(12980), FeatureFlags.GetString2(12984), FeatureFlags.GetString2(12988), 1417);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(12992), FeatureFlags.GetString2(12996), FeatureFlags.GetString2(13000), 1417);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(13004), FeatureFlags.GetString2(13008), FeatureFlags.GetString2(13012), 1417);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(13016), FeatureFlags.GetString2(13020), FeatureFlags.GetString2(13024), 1417);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(13028), FeatureFlags.GetString2(13032), FeatureFlags.GetString2(13036), 1417);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(13040), FeatureFlags.GetString2(13044), FeatureFlags.GetString2(13048), 0);
			// Single values 1356 and 1202 follow, then four zero rows, then five different values
			// (1391, 1201, 1326, 1568, 1236).
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(13052), FeatureFlags.GetString2(13056), FeatureFlags.GetString2(13060), 1356);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(13064), FeatureFlags.GetString2(13068), FeatureFlags.GetString2(13072), 1202);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(13076), FeatureFlags.GetString2(13080), FeatureFlags.GetString2(13084), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(13088), FeatureFlags.GetString2(13092), FeatureFlags.GetString2(13096), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(13100), FeatureFlags.GetString2(13104), FeatureFlags.GetString2(13108), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(13112), FeatureFlags.GetString2(13116), FeatureFlags.GetString2(13120), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(13124), FeatureFlags.GetString2(13128), FeatureFlags.GetString2(13132), 1391);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(13136), FeatureFlags.GetString2(13140), FeatureFlags.GetString2(13144), 1201);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(13148), FeatureFlags.GetString2(13152), FeatureFlags.GetString2(13156), 1326);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(13160), FeatureFlags.GetString2(13164), FeatureFlags.GetString2(13168), 1568);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(13172), FeatureFlags.GetString2(13176), FeatureFlags.GetString2(13180), 1236);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(13184), FeatureFlags.GetString2(13188), FeatureFlags.GetString2(13192), 0);
			// This 1521 row is followed by twenty-six zero rows. The first twenty use fresh fourth
			// keys and the last six use 5776.
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(13196), FeatureFlags.GetString2(13200), FeatureFlags.GetString2(13204), 1521);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(13208), FeatureFlags.GetString2(13212), FeatureFlags.GetString2(13216), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(13220), FeatureFlags.GetString2(13224), FeatureFlags.GetString2(13228), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(13232), FeatureFlags.GetString2(13236), FeatureFlags.GetString2(13240), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(13244), FeatureFlags.GetString2(13248), FeatureFlags.GetString2(13252), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(13256), FeatureFlags.GetString2(13260), FeatureFlags.GetString2(13264), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(13268), FeatureFlags.GetString2(13272), FeatureFlags.GetString2(13276), 0);
			// This row is the 601st the method adds (index 600 among its own rows).
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(13280), FeatureFlags.GetString2(13284), FeatureFlags.GetString2(13288), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(13292), FeatureFlags.GetString2(13296), FeatureFlags.GetString2(13300), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(13304), FeatureFlags.GetString2(13308), FeatureFlags.GetString2(13312), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(13316), FeatureFlags.GetString2(13320), FeatureFlags.GetString2(13324), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(13328), FeatureFlags.GetString2(13332), FeatureFlags.GetString2(13336), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(13340), FeatureFlags.GetString2(13344), FeatureFlags.GetString2(13348), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(13352), FeatureFlags.GetString2(13356), FeatureFlags.GetString2(13360), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(13364), FeatureFlags.GetString2(13368), FeatureFlags.GetString2(13372), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(13376), FeatureFlags.GetString2(13380), FeatureFlags.GetString2(13384), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(13388), FeatureFlags.GetString2(13392), FeatureFlags.GetString2(13396), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(13400), FeatureFlags.GetString2(13404), FeatureFlags.GetString2(13408), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(13412), FeatureFlags.GetString2(13416), FeatureFlags.GetString2(13420), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(13424), FeatureFlags.GetString2(13428), FeatureFlags.GetString2(13432), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(13436), FeatureFlags.GetString2(13440), FeatureFlags.GetString2(13444), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(13448), FeatureFlags.GetString2(13452), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(13456), FeatureFlags.GetString2(13460), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(13464), FeatureFlags.GetString2(13468), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(13472), FeatureFlags.GetString2(13476), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(13480), FeatureFlags.GetString2(13484), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(13488), FeatureFlags.GetString2(13492), FeatureFlags.GetString2(5776), 0);
			// This row passes key 13500 as both third and fourth argument and carries 1469. It is
			// the only non-zero row between two long zero stretches.
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(13496), FeatureFlags.GetString2(13500), FeatureFlags.GetString2(13500), 1469);
			// This row starts forty-three rows in a row that end in 0, all with fresh third keys.
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(13504), FeatureFlags.GetString2(13508), FeatureFlags.GetString2(13512), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(13516), FeatureFlags.GetString2(13520), FeatureFlags.GetString2(13524), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(13528), FeatureFlags.GetString2(13532), FeatureFlags.GetString2(13536), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(13540), FeatureFlags.GetString2(13544), FeatureFlags.GetString2(13548), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(13552), FeatureFlags.GetString2(13556), FeatureFlags.GetString2(13560), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(13564), FeatureFlags.GetString2(13568), FeatureFlags.GetString2(13572), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(13576), FeatureFlags.GetString2(13580), FeatureFlags.GetString2(13584), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(13588), FeatureFlags.GetString2(13592), FeatureFlags.GetString2(13596), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(13600), FeatureFlags.GetString2(13604), FeatureFlags.GetString2(13608), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(13612), FeatureFlags.GetString2(13616), FeatureFlags.GetString2(13620), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(13624), FeatureFlags.GetString2(13628), FeatureFlags.GetString2(13632), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(13636), FeatureFlags.GetString2(13640), FeatureFlags.GetString2(13644), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(13648), FeatureFlags.GetString2(13652), FeatureFlags.GetString2(13656), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(13660), FeatureFlags.GetString2(13664), FeatureFlags.GetString2(13668), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(13672), FeatureFlags.GetString2(13676), FeatureFlags.GetString2(13680), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(13684), FeatureFlags.GetString2(13688), FeatureFlags.GetString2(13692), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(13696), FeatureFlags.GetString2(13700), FeatureFlags.GetString2(13704), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(13708), FeatureFlags.GetString2(13712), FeatureFlags.GetString2(13716), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(13720), FeatureFlags.GetString2(13724), FeatureFlags.GetString2(13728), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(13732), FeatureFlags.GetString2(13736), FeatureFlags.GetString2(13740), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(13744), FeatureFlags.GetString2(13748), FeatureFlags.GetString2(13752), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(13756), FeatureFlags.GetString2(13760), FeatureFlags.GetString2(13764), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(13768), FeatureFlags.GetString2(13772), FeatureFlags.GetString2(13776), 0);
			// This row passes fourth key 13776, the same key as the row above, while its second
			// and third keys are fresh. It therefore adds only two fresh keys.
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(13780), FeatureFlags.GetString2(13784), FeatureFlags.GetString2(13776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(13788), FeatureFlags.GetString2(13792), FeatureFlags.GetString2(13796), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(13800), FeatureFlags.GetString2(13804), FeatureFlags.GetString2(13808), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(13812), FeatureFlags.GetString2(13816), FeatureFlags.GetString2(13820), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(13824), FeatureFlags.GetString2(13828), FeatureFlags.GetString2(13832), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(13836), FeatureFlags.GetString2(13840), FeatureFlags.GetString2(13844), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(13848), FeatureFlags.GetString2(13852), FeatureFlags.GetString2(13856), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(13860), FeatureFlags.GetString2(13864), FeatureFlags.GetString2(13868), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(13872), FeatureFlags.GetString2(13876), FeatureFlags.GetString2(13880), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(13884), FeatureFlags.GetString2(13888), FeatureFlags.GetString2(13892), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(13896), FeatureFlags.GetString2(13900), FeatureFlags.GetString2(13904), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(13908), FeatureFlags.GetString2(13912), FeatureFlags.GetString2(13916), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(13920), FeatureFlags.GetString2(13924), FeatureFlags.GetString2(13928), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(13932), FeatureFlags.GetString2(13936), FeatureFlags.GetString2(13940), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(13944), FeatureFlags.GetString2(13948), FeatureFlags.GetString2(13952), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(13956), FeatureFlags.GetString2(13960), FeatureFlags.GetString2(13964), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(13968), FeatureFlags.GetString2(13972), FeatureFlags.GetString2(13976), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(13980), FeatureFlags.GetString2(13984), FeatureFlags.GetString2(13988), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(13992), FeatureFlags.GetString2(13996), FeatureFlags.GetString2(14000), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(14004), FeatureFlags.GetString2(14008), FeatureFlags.GetString2(14012), 0);
			// This row and the next two carry 1203. A zero row follows.
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(14016), FeatureFlags.GetString2(14020), FeatureFlags.GetString2(14024), 1203);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(14028), FeatureFlags.GetString2(14032), FeatureFlags.GetString2(14036), 1203);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(14040), FeatureFlags.GetString2(14044), FeatureFlags.GetString2(14048), 1203);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(14052), FeatureFlags.GetString2(14056), FeatureFlags.GetString2(14060), 0);
			// This row carries 1737 with keys 14064, 14068 and 14072.
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(14064), FeatureFlags.GetString2(14068), FeatureFlags.GetString2(14072), 1737);
			// This row reuses both the third key (14068) and the fourth key (14072) of the row
			// above. It differs from that row only in its second key (14076) and its value, 0
			// instead of 1737.
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(14076), FeatureFlags.GetString2(14068), FeatureFlags.GetString2(14072), 0);
			// Zero rows using 5776 dominate from here. One exception is the next row, which still
			// passes a fresh fourth key (14096).
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(14080), FeatureFlags.GetString2(14084), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(14088), FeatureFlags.GetString2(14092), FeatureFlags.GetString2(14096), 0);
			// From this row to the end of the table, every row either passes 5776 as its fourth
			// key or repeats its third key as its fourth. No fresh fourth keys appear after this
			// point.
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(14100), FeatureFlags.GetString2(14104), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(14108), FeatureFlags.GetString2(14112), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(14116), FeatureFlags.GetString2(14120), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(14124), FeatureFlags.GetString2(14128), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(14132), FeatureFlags.GetString2(14136), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(14140), FeatureFlags.GetString2(14144), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(14148), FeatureFlags.GetString2(14152), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(14156), FeatureFlags.GetString2(14160), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(14164), FeatureFlags.GetString2(14168), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(14172), FeatureFlags.GetString2(14176), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(14180), FeatureFlags.GetString2(14184), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(14188), FeatureFlags.GetString2(14192), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(14196), FeatureFlags.GetString2(14200), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(14204), FeatureFlags.GetString2(14208), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(14212), FeatureFlags.GetString2(14216), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(14220), FeatureFlags.GetString2(14224), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(14228), FeatureFlags.GetString2(14232), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(14236), FeatureFlags.GetString2(14240), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(14244), FeatureFlags.GetString2(14248), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(14252), FeatureFlags.GetString2(14256), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(14260), FeatureFlags.GetString2(14264), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(14268), FeatureFlags.GetString2(14272), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(14276), FeatureFlags.GetString2(14280), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(14284), FeatureFlags.GetString2(14288), FeatureFlags.GetString2(5776), 0);
			// This row passes 5776 yet carries 1532. The four rows after it are same-key rows that
			// also carry 1532, so one value spans both kinds of row.
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(14292), FeatureFlags.GetString2(14296), FeatureFlags.GetString2(5776), 1532);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(14300), FeatureFlags.GetString2(14304), FeatureFlags.GetString2(14304), 1532);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(14308), FeatureFlags.GetString2(14312), FeatureFlags.GetString2(14312), 1532);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(14316), FeatureFlags.GetString2(14320), FeatureFlags.GetString2(14320), 1532);
			// This row is the 701st the method adds (index 700 among its own rows).
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(14324), FeatureFlags.GetString2(14328), FeatureFlags.GetString2(14328), 1532);
			// Five 5776 zero rows start here. Then comes a 5776 row carrying 1552, followed by two
			// more 5776 zero rows.
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(14332), FeatureFlags.GetString2(14336), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(14340), FeatureFlags.GetString2(14344), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(14348), FeatureFlags.GetString2(14352), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(14356), FeatureFlags.GetString2(14360), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(14364), FeatureFlags.GetString2(14368), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(14372), FeatureFlags.GetString2(14376), FeatureFlags.GetString2(5776), 1552);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(14380), FeatureFlags.GetString2(14384), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(14388), FeatureFlags.GetString2(14392), FeatureFlags.GetString2(5776), 0);
			// This row and the next three are same-key rows carrying 1533. Eleven 5776 zero rows
			// follow.
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(14396), FeatureFlags.GetString2(14400), FeatureFlags.GetString2(14400), 1533);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(14404), FeatureFlags.GetString2(14408), FeatureFlags.GetString2(14408), 1533);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(14412), FeatureFlags.GetString2(14416), FeatureFlags.GetString2(14416), 1533);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(14420), FeatureFlags.GetString2(14424), FeatureFlags.GetString2(14424), 1533);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(14428), FeatureFlags.GetString2(14432), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(14436), FeatureFlags.GetString2(14440), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(14444), FeatureFlags.GetString2(14448), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(14452), FeatureFlags.GetString2(14456), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(14460), FeatureFlags.GetString2(14464), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(14468), FeatureFlags.GetString2(14472), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(14476), FeatureFlags.GetString2(14480), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(14484), FeatureFlags.GetString2(14488), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(14492), FeatureFlags.GetString2(14496), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(14500), FeatureFlags.GetString2(14504), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(14508), FeatureFlags.GetString2(14512), FeatureFlags.GetString2(5776), 0);
			// This row and the eleven after it are same-key rows carrying 1731, twelve in a row.
			// Each adds two fresh keys, so their second keys climb by 8.
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(14516), FeatureFlags.GetString2(14520), FeatureFlags.GetString2(14520), 1731);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(14524), FeatureFlags.GetString2(14528), FeatureFlags.GetString2(14528), 1731);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(14532), FeatureFlags.GetString2(14536), FeatureFlags.GetString2(14536), 1731);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(14540), FeatureFlags.GetString2(14544), FeatureFlags.GetString2(14544), 1731);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(14548), FeatureFlags.GetString2(14552), FeatureFlags.GetString2(14552), 1731);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(14556), FeatureFlags.GetString2(14560), FeatureFlags.GetString2(14560), 1731);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(14564), FeatureFlags.GetString2(14568), FeatureFlags.GetString2(14568), 1731);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(14572), FeatureFlags.GetString2(14576), FeatureFlags.GetString2(14576), 1731);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(14580), FeatureFlags.GetString2(14584), FeatureFlags.GetString2(14584), 1731);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(14588), FeatureFlags.GetString2(14592), FeatureFlags.GetString2(14592), 1731);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(14596), FeatureFlags.GetString2(14600), FeatureFlags.GetString2(14600), 1731);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(14604), FeatureFlags.GetString2(14608), FeatureFlags.GetString2(14608), 1731);
			// Three same-key rows carrying 1445 follow, then three carrying 1477. Both values also
			// appeared in the fresh-key stretch earlier.
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(14612), FeatureFlags.GetString2(14616), FeatureFlags.GetString2(14616), 1445);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(14620), FeatureFlags.GetString2(14624), FeatureFlags.GetString2(14624), 1445);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(14628), FeatureFlags.GetString2(14632), FeatureFlags.GetString2(14632), 1445);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(14636), FeatureFlags.GetString2(14640), FeatureFlags.GetString2(14640), 1477);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(14644), FeatureFlags.GetString2(14648), FeatureFlags.GetString2(14648), 1477);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(14652), FeatureFlags.GetString2(14656), FeatureFlags.GetString2(14656), 1477);
			// This row starts fifty-four rows in a row that pass 5776 and carry 0. Each adds two
			// fresh keys, apart from the last of the run.
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(14660), FeatureFlags.GetString2(14664), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(14668), FeatureFlags.GetString2(14672), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(14676), FeatureFlags.GetString2(14680), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(14684), FeatureFlags.GetString2(14688), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(14692), FeatureFlags.GetString2(14696), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(14700), FeatureFlags.GetString2(14704), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(14708), FeatureFlags.GetString2(14712), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(14716), FeatureFlags.GetString2(14720), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(14724), FeatureFlags.GetString2(14728), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(14732), FeatureFlags.GetString2(14736), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(14740), FeatureFlags.GetString2(14744), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(14748), FeatureFlags.GetString2(14752), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(14756), FeatureFlags.GetString2(14760), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(14764), FeatureFlags.GetString2(14768), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(14772), FeatureFlags.GetString2(14776), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(14780), FeatureFlags.GetString2(14784), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(14788), FeatureFlags.GetString2(14792), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(14796), FeatureFlags.GetString2(14800), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(14804), FeatureFlags.GetString2(14808), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(14812), FeatureFlags.GetString2(14816), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(14820), FeatureFlags.GetString2(14824), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(14828), FeatureFlags.GetString2(14832), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(14836), FeatureFlags.GetString2(14840), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(14844), FeatureFlags.GetString2(14848), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(14852), FeatureFlags.GetString2(14856), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(14860), FeatureFlags.GetString2(14864), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(14868), FeatureFlags.GetString2(14872), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(14876), FeatureFlags.GetString2(14880), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(14884), FeatureFlags.GetString2(14888), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(14892), FeatureFlags.GetString2(14896), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(14900), FeatureFlags.GetString2(14904), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(14908), FeatureFlags.GetString2(14912), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(14916), FeatureFlags.GetString2(14920), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(14924), FeatureFlags.GetString2(14928), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(14932), FeatureFlags.GetString2(14936), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(14940), FeatureFlags.GetString2(14944), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(14948), FeatureFlags.GetString2(14952), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(14956), FeatureFlags.GetString2(14960), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(14964), FeatureFlags.GetString2(14968), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(14972), FeatureFlags.GetString2(14976), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(14980), FeatureFlags.GetString2(14984), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(14988), FeatureFlags.GetString2(14992), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(14996), FeatureFlags.GetString2(15000), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(15004), FeatureFlags.GetString2(15008), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(15012), FeatureFlags.GetString2(15016), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(15020), FeatureFlags.GetString2(15024), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(15028), FeatureFlags.GetString2(15032), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(15036), FeatureFlags.GetString2(15040), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(15044), FeatureFlags.GetString2(15048), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(15052), FeatureFlags.GetString2(15056), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(15060), FeatureFlags.GetString2(15064), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(15068), FeatureFlags.GetString2(15072), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(15076), FeatureFlags.GetString2(15080), FeatureFlags.GetString2(5776), 0);
			// This row reuses third key 15080 from the row above. It adds just one fresh key,
			// 15084, so the next row starts at 15088.
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(15084), FeatureFlags.GetString2(15080), FeatureFlags.GetString2(5776), 0);
			// This same-key row is the only 1535 row. Twenty-eight 5776 zero rows follow it.
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(15088), FeatureFlags.GetString2(15092), FeatureFlags.GetString2(15092), 1535);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(15096), FeatureFlags.GetString2(15100), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(15104), FeatureFlags.GetString2(15108), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(15112), FeatureFlags.GetString2(15116), FeatureFlags.GetString2(5776), 0);
			// This row is the 801st the method adds (index 800 among its own rows).
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(15120), FeatureFlags.GetString2(15124), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(15128), FeatureFlags.GetString2(15132), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(15136), FeatureFlags.GetString2(15140), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(15144), FeatureFlags.GetString2(15148), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(15152), FeatureFlags.GetString2(15156), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(15160), FeatureFlags.GetString2(15164), FeatureFlags.GetString2(5776), 0);
			// This row reuses third key 15148 from three rows back, and the next row reuses 15156
			// from three rows back. Each of these rows adds only one fresh key.
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(15168), FeatureFlags.GetString2(15148), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(15172), FeatureFlags.GetString2(15156), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(15176), FeatureFlags.GetString2(15180), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(15184), FeatureFlags.GetString2(15188), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(15192), FeatureFlags.GetString2(15196), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(15200), FeatureFlags.GetString2(15204), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(15208), FeatureFlags.GetString2(15212), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(15216), FeatureFlags.GetString2(15220), FeatureFlags.GetString2(5776), 0);
			// This row and the next three reuse, in order, the third keys 15188, 15196, 15204 and
			// 15212 of the rows five back. Each adds only its second key, so the second keys climb
			// by 4 through these rows.
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(15224), FeatureFlags.GetString2(15188), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(15228), FeatureFlags.GetString2(15196), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(15232), FeatureFlags.GetString2(15204), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(15236), FeatureFlags.GetString2(15212), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(15240), FeatureFlags.GetString2(15244), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(15248), FeatureFlags.GetString2(15252), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(15256), FeatureFlags.GetString2(15260), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(15264), FeatureFlags.GetString2(15268), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(15272), FeatureFlags.GetString2(15276), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(15280), FeatureFlags.GetString2(15284), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(15288), FeatureFlags.GetString2(15292), FeatureFlags.GetString2(5776), 0);
			// This row and the next two are same-key rows carrying 1487.
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(15296), FeatureFlags.GetString2(15300), FeatureFlags.GetString2(15300), 1487);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(15304), FeatureFlags.GetString2(15308), FeatureFlags.GetString2(15308), 1487);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(15312), FeatureFlags.GetString2(15316), FeatureFlags.GetString2(15316), 1487);
			// This row and the next two reuse the third keys 15300, 15308 and 15316 of the three
			// 1487 rows above. They pass 5776 and 0 instead, so rows that share a third key can
			// differ in their fourth argument and value.
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(15320), FeatureFlags.GetString2(15300), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(15324), FeatureFlags.GetString2(15308), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(15328), FeatureFlags.GetString2(15316), FeatureFlags.GetString2(5776), 0);
			// Forty-five 5776 zero rows start here.
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(15332), FeatureFlags.GetString2(15336), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(15340), FeatureFlags.GetString2(15344), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(15348), FeatureFlags.GetString2(15352), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(15356), FeatureFlags.GetString2(15360), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(15364), FeatureFlags.GetString2(15368), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(15372), FeatureFlags.GetString2(15376), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(15380), FeatureFlags.GetString2(15384), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(15388), FeatureFlags.GetString2(15392), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(15396), FeatureFlags.GetString2(15400), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(15404), FeatureFlags.GetString2(15408), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(15412), FeatureFlags.GetString2(15416), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(15420), FeatureFlags.GetString2(15424), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(15428), FeatureFlags.GetString2(15432), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(15436), FeatureFlags.GetString2(15440), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(15444), FeatureFlags.GetString2(15448), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(15452), FeatureFlags.GetString2(15456), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(15460), FeatureFlags.GetString2(15464), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(15468), FeatureFlags.GetString2(15472), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(15476), FeatureFlags.GetString2(15480), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(15484), FeatureFlags.GetString2(15488), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(15492), FeatureFlags.GetString2(15496), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(15500), FeatureFlags.GetString2(15504), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(15508), FeatureFlags.GetString2(15512), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(15516), FeatureFlags.GetString2(15520), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(15524), FeatureFlags.GetString2(15528), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(15532), FeatureFlags.GetString2(15536), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(15540), FeatureFlags.GetString2(15544), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(15548), FeatureFlags.GetString2(15552), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(15556), FeatureFlags.GetString2(15560), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(15564), FeatureFlags.GetString2(15568), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(15572), FeatureFlags.GetString2(15576), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(15580), FeatureFlags.GetString2(15584), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(15588), FeatureFlags.GetString2(15592), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(15596), FeatureFlags.GetString2(15600), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(15604), FeatureFlags.GetString2(15608), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(15612), FeatureFlags.GetString2(15616), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(15620), FeatureFlags.GetString2(15624), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(15628), FeatureFlags.GetString2(15632), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(15636), FeatureFlags.GetString2(15640), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(15644), FeatureFlags.GetString2(15648), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(15652), FeatureFlags.GetString2(15656), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(15660), FeatureFlags.GetString2(15664), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(15668), FeatureFlags.GetString2(15672), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(15676), FeatureFlags.GetString2(15680), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(15684), FeatureFlags.GetString2(15688), FeatureFlags.GetString2(5776), 0);
			// This same-key row carries 1483. Fourteen 5776 zero rows follow it.
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(15692), FeatureFlags.GetString2(15696), FeatureFlags.GetString2(15696), 1483);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(15700), FeatureFlags.GetString2(15704), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(15708), FeatureFlags.GetString2(15712), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(15716), FeatureFlags.GetString2(15720), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(15724), FeatureFlags.GetString2(15728), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(15732), FeatureFlags.GetString2(15736), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(15740), FeatureFlags.GetString2(15744), FeatureFlags.GetString2(5776), 0);
			// This row and the next three reuse the third keys 15720, 15728, 15736 and 15744 of
			// rows four back, adding only their own second keys.
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(15748), FeatureFlags.GetString2(15720), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(15752), FeatureFlags.GetString2(15728), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(15756), FeatureFlags.GetString2(15736), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(15760), FeatureFlags.GetString2(15744), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(15764), FeatureFlags.GetString2(15768), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(15772), FeatureFlags.GetString2(15776), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(15780), FeatureFlags.GetString2(15784), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(15788), FeatureFlags.GetString2(15792), FeatureFlags.GetString2(5776), 0);
			// This row and the eight after it are same-key rows carrying 1548. 1548 then keeps
			// coming back in pairs between short 5776 runs.
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(15796), FeatureFlags.GetString2(15800), FeatureFlags.GetString2(15800), 1548);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(15804), FeatureFlags.GetString2(15808), FeatureFlags.GetString2(15808), 1548);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(15812), FeatureFlags.GetString2(15816), FeatureFlags.GetString2(15816), 1548);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(15820), FeatureFlags.GetString2(15824), FeatureFlags.GetString2(15824), 1548);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(15828), FeatureFlags.GetString2(15832), FeatureFlags.GetString2(15832), 1548);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(15836), FeatureFlags.GetString2(15840), FeatureFlags.GetString2(15840), 1548);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(15844), FeatureFlags.GetString2(15848), FeatureFlags.GetString2(15848), 1548);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(15852), FeatureFlags.GetString2(15856), FeatureFlags.GetString2(15856), 1548);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(15860), FeatureFlags.GetString2(15864), FeatureFlags.GetString2(15864), 1548);
			// The 1548 value is interrupted here by two 5776 zero rows, then resumes for two rows.
			// Five more 5776 rows follow, then two more 1548 rows.
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(15868), FeatureFlags.GetString2(15872), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(15876), FeatureFlags.GetString2(15880), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(15884), FeatureFlags.GetString2(15888), FeatureFlags.GetString2(15888), 1548);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(15892), FeatureFlags.GetString2(15896), FeatureFlags.GetString2(15896), 1548);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(15900), FeatureFlags.GetString2(15904), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(15908), FeatureFlags.GetString2(15912), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(15916), FeatureFlags.GetString2(15920), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(15924), FeatureFlags.GetString2(15928), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(15932), FeatureFlags.GetString2(15936), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(15940), FeatureFlags.GetString2(15944), FeatureFlags.GetString2(15944), 1548);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(15948), FeatureFlags.GetString2(15952), FeatureFlags.GetString2(15952), 1548);
			// This same-key row carries 1589, followed by four 5776 zero rows.
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(15956), FeatureFlags.GetString2(15960), FeatureFlags.GetString2(15960), 1589);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(15964), FeatureFlags.GetString2(15968), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(15972), FeatureFlags.GetString2(15976), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(15980), FeatureFlags.GetString2(15984), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(15988), FeatureFlags.GetString2(15992), FeatureFlags.GetString2(5776), 0);
			// This row carries 1192. After one 5776 row come two same-key rows carrying 1609, the
			// same value as the very first row.
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(15996), FeatureFlags.GetString2(16000), FeatureFlags.GetString2(16000), 1192);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(16004), FeatureFlags.GetString2(16008), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(16012), FeatureFlags.GetString2(16016), FeatureFlags.GetString2(16016), 1609);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(16020), FeatureFlags.GetString2(16024), FeatureFlags.GetString2(16024), 1609);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(16028), FeatureFlags.GetString2(16032), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(16036), FeatureFlags.GetString2(16040), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(16044), FeatureFlags.GetString2(16048), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(16052), FeatureFlags.GetString2(16056), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(16060), FeatureFlags.GetString2(16064), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(16068), FeatureFlags.GetString2(16072), FeatureFlags.GetString2(5776), 0);
			// This row carries 1588, the same value as the second row of the table. It appears
			// again three rows later, with a 5776 row and a 1336 row in between.
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(16076), FeatureFlags.GetString2(16080), FeatureFlags.GetString2(16080), 1588);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(16084), FeatureFlags.GetString2(16088), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(16092), FeatureFlags.GetString2(16096), FeatureFlags.GetString2(16096), 1336);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(16100), FeatureFlags.GetString2(16104), FeatureFlags.GetString2(16104), 1588);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(16108), FeatureFlags.GetString2(16112), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(16116), FeatureFlags.GetString2(16120), FeatureFlags.GetString2(5776), 0);
			// Same-key rows with runs follow: 1696 twice, 1471 three times, 1485 once, 1684 twice
			// and 1222 three times.
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(16124), FeatureFlags.GetString2(16128), FeatureFlags.GetString2(16128), 1696);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(16132), FeatureFlags.GetString2(16136), FeatureFlags.GetString2(16136), 1696);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(16140), FeatureFlags.GetString2(16144), FeatureFlags.GetString2(16144), 1471);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(16148), FeatureFlags.GetString2(16152), FeatureFlags.GetString2(16152), 1471);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(16156), FeatureFlags.GetString2(16160), FeatureFlags.GetString2(16160), 1471);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(16164), FeatureFlags.GetString2(16168), FeatureFlags.GetString2(16168), 1485);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(16172), FeatureFlags.GetString2(16176), FeatureFlags.GetString2(16176), 1684);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(16180), FeatureFlags.GetString2(16184), FeatureFlags.GetString2(16184), 1684);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(16188), FeatureFlags.GetString2(16192), FeatureFlags.GetString2(16192), 1222);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(16196), FeatureFlags.GetString2(16200), FeatureFlags.GetString2(16200), 1222);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(16204), FeatureFlags.GetString2(16208), FeatureFlags.GetString2(16208), 1222);
			// Twenty-four 5776 zero rows start here.
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(16212), FeatureFlags.GetString2(16216), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(16220), FeatureFlags.GetString2(16224), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(16228), FeatureFlags.GetString2(16232), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(16236), FeatureFlags.GetString2(16240), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(16244), FeatureFlags.GetString2(16248), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(16252), FeatureFlags.GetString2(16256), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(16260), FeatureFlags.GetString2(16264), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(16268), FeatureFlags.GetString2(16272), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(16276), FeatureFlags.GetString2(16280), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(16284), FeatureFlags.GetString2(16288), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(16292), FeatureFlags.GetString2(16296), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(16300), FeatureFlags.GetString2(16304), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(16308), FeatureFlags.GetString2(16312), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(16316), FeatureFlags.GetString2(16320), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(16324), FeatureFlags.GetString2(16328), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(16332), FeatureFlags.GetString2(16336), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(16340), FeatureFlags.GetString2(16344), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(16348), FeatureFlags.GetString2(16352), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(16356), FeatureFlags.GetString2(16360), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(16364), FeatureFlags.GetString2(16368), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(16372), FeatureFlags.GetString2(16376), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(16380), FeatureFlags.GetString2(16384), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(16388), FeatureFlags.GetString2(16392), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(16396), FeatureFlags.GetString2(16400), FeatureFlags.GetString2(5776), 0);
			// This same-key row carries 1339. Forty-nine 5776 zero rows follow it.
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(16404), FeatureFlags.GetString2(16408), FeatureFlags.GetString2(16408), 1339);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(16412), FeatureFlags.GetString2(16416), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(16420), FeatureFlags.GetString2(16424), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(16428), FeatureFlags.GetString2(16432), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(16436), FeatureFlags.GetString2(16440), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(16444), FeatureFlags.GetString2(16448), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(16452), FeatureFlags.GetString2(16456), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(16460), FeatureFlags.GetString2(16464), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(16468), FeatureFlags.GetString2(16472), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(16476), FeatureFlags.GetString2(16480), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(16484), FeatureFlags.GetString2(16488), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(16492), FeatureFlags.GetString2(16496), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(16500), FeatureFlags.GetString2(16504), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(16508), FeatureFlags.GetString2(16512), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(16516), FeatureFlags.GetString2(16520), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(16524), FeatureFlags.GetString2(16528), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(16532), FeatureFlags.GetString2(16536), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(16540), FeatureFlags.GetString2(16544), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(16548), FeatureFlags.GetString2(16552), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(16556), FeatureFlags.GetString2(16560), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(16564), FeatureFlags.GetString2(16568), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(16572), FeatureFlags.GetString2(16576), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(16580), FeatureFlags.GetString2(16584), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(16588), FeatureFlags.GetString2(16592), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(16596), FeatureFlags.GetString2(16600), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(16604), FeatureFlags.GetString2(16608), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(16612), FeatureFlags.GetString2(16616), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(16620), FeatureFlags.GetString2(16624), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(16628), FeatureFlags.GetString2(16632), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(16636), FeatureFlags.GetString2(16640), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(16644), FeatureFlags.GetString2(16648), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(16652), FeatureFlags.GetString2(16656), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(16660), FeatureFlags.GetString2(16664), FeatureFlags.GetString2(5776), 0);
			// This row is the 1001st the method adds (index 1000 among its own rows).
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(16668), FeatureFlags.GetString2(16672), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(16676), FeatureFlags.GetString2(16680), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(16684), FeatureFlags.GetString2(16688), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(16692), FeatureFlags.GetString2(16696), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(16700), FeatureFlags.GetString2(16704), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(16708), FeatureFlags.GetString2(16712), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(16716), FeatureFlags.GetString2(16720), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(16724), FeatureFlags.GetString2(16728), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(16732), FeatureFlags.GetString2(16736), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(16740), FeatureFlags.GetString2(16744), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(16748), FeatureFlags.GetString2(16752), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(16756), FeatureFlags.GetString2(16760), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(16764), FeatureFlags.GetString2(16768), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(16772), FeatureFlags.GetString2(16776), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(16780), FeatureFlags.GetString2(16784), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(16788), FeatureFlags.GetString2(16792), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(16796), FeatureFlags.GetString2(16800), FeatureFlags.GetString2(5776), 0);
			// Same-key rows continue for twenty-six rows from here. Their values are 1482, then
			// 1348 four times, 1603 six times, 1617 three times, 1368 three times, 1176, 1234
			// three times, 1711, 1234 three more times and 1333.
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(16804), FeatureFlags.GetString2(16808), FeatureFlags.GetString2(16808), 1482);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(16812), FeatureFlags.GetString2(16816), FeatureFlags.GetString2(16816), 1348);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(16820), FeatureFlags.GetString2(16824), FeatureFlags.GetString2(16824), 1348);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(16828), FeatureFlags.GetString2(16832), FeatureFlags.GetString2(16832), 1348);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(16836), FeatureFlags.GetString2(16840), FeatureFlags.GetString2(16840), 1348);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(16844), FeatureFlags.GetString2(16848), FeatureFlags.GetString2(16848), 1603);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(16852), FeatureFlags.GetString2(16856), FeatureFlags.GetString2(16856), 1603);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(16860), FeatureFlags.GetString2(16864), FeatureFlags.GetString2(16864), 1603);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(16868), FeatureFlags.GetString2(16872), FeatureFlags.GetString2(16872), 1603);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(16876), FeatureFlags.GetString2(16880), FeatureFlags.GetString2(16880), 1603);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(16884), FeatureFlags.GetString2(16888), FeatureFlags.GetString2(16888), 1603);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(16892), FeatureFlags.GetString2(16896), FeatureFlags.GetString2(16896), 1617);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(16900), FeatureFlags.GetString2(16904), FeatureFlags.GetString2(16904), 1617);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(16908), FeatureFlags.GetString2(16912), FeatureFlags.GetString2(16912), 1617);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(16916), FeatureFlags.GetString2(16920), FeatureFlags.GetString2(16920), 1368);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(16924), FeatureFlags.GetString2(16928), FeatureFlags.GetString2(16928), 1368);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(16932), FeatureFlags.GetString2(16936), FeatureFlags.GetString2(16936), 1368);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(16940), FeatureFlags.GetString2(16944), FeatureFlags.GetString2(16944), 1176);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(16948), FeatureFlags.GetString2(16952), FeatureFlags.GetString2(16952), 1234);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(16956), FeatureFlags.GetString2(16960), FeatureFlags.GetString2(16960), 1234);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(16964), FeatureFlags.GetString2(16968), FeatureFlags.GetString2(16968), 1234);
			// This row carries 1711 and sits inside the 1234 rows: three 1234 rows come before it
			// and three after.
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(16972), FeatureFlags.GetString2(16976), FeatureFlags.GetString2(16976), 1711);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(16980), FeatureFlags.GetString2(16984), FeatureFlags.GetString2(16984), 1234);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(16988), FeatureFlags.GetString2(16992), FeatureFlags.GetString2(16992), 1234);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(16996), FeatureFlags.GetString2(17000), FeatureFlags.GetString2(17000), 1234);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(17004), FeatureFlags.GetString2(17008), FeatureFlags.GetString2(17008), 1333);
			// Two 5776 zero rows come before a 1499 same-key row. Five more 5776 zero rows follow.
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(17012), FeatureFlags.GetString2(17016), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(17020), FeatureFlags.GetString2(17024), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(17028), FeatureFlags.GetString2(17032), FeatureFlags.GetString2(17032), 1499);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(17036), FeatureFlags.GetString2(17040), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(17044), FeatureFlags.GetString2(17048), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(17052), FeatureFlags.GetString2(17056), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(17060), FeatureFlags.GetString2(17064), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(17068), FeatureFlags.GetString2(17072), FeatureFlags.GetString2(5776), 0);
			// This same-key row carries 1721, then the rows alternate between a 5776 row, a 1254
			// same-key row and another 5776 row.
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(17076), FeatureFlags.GetString2(17080), FeatureFlags.GetString2(17080), 1721);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(17084), FeatureFlags.GetString2(17088), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(17092), FeatureFlags.GetString2(17096), FeatureFlags.GetString2(17096), 1254);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(17100), FeatureFlags.GetString2(17104), FeatureFlags.GetString2(5776), 0);
			// This row passes 5776 but carries 1414. The four same-key rows after it carry 1414
			// too.
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(17108), FeatureFlags.GetString2(17112), FeatureFlags.GetString2(5776), 1414);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(17116), FeatureFlags.GetString2(17120), FeatureFlags.GetString2(17120), 1414);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(17124), FeatureFlags.GetString2(17128), FeatureFlags.GetString2(17128), 1414);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(17132), FeatureFlags.GetString2(17136), FeatureFlags.GetString2(17136), 1414);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(17140), FeatureFlags.GetString2(17144), FeatureFlags.GetString2(17144), 1414);
			// Nineteen 5776 zero rows start here.
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(17148), FeatureFlags.GetString2(17152), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(17156), FeatureFlags.GetString2(17160), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(17164), FeatureFlags.GetString2(17168), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(17172), FeatureFlags.GetString2(17176), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(17180), FeatureFlags.GetString2(17184), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(17188), FeatureFlags.GetString2(17192), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(17196), FeatureFlags.GetString2(17200), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(17204), FeatureFlags.GetString2(17208), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(17212), FeatureFlags.GetString2(17216), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(17220), FeatureFlags.GetString2(17224), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(17228), FeatureFlags.GetString2(17232), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(17236), FeatureFlags.GetString2(17240), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(17244), FeatureFlags.GetString2(17248), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(17252), FeatureFlags.GetString2(17256), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(17260), FeatureFlags.GetString2(17264), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(17268), FeatureFlags.GetString2(17272), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(17276), FeatureFlags.GetString2(17280), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(17284), FeatureFlags.GetString2(17288), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(17292), FeatureFlags.GetString2(17296), FeatureFlags.GetString2(5776), 0);
			// This same-key row carries 1166. Four 5776 rows follow, then 1536, two more 1166 rows
			// and one 1262 row.
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(17300), FeatureFlags.GetString2(17304), FeatureFlags.GetString2(17304), 1166);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(17308), FeatureFlags.GetString2(17312), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(17316), FeatureFlags.GetString2(17320), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(17324), FeatureFlags.GetString2(17328), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(17332), FeatureFlags.GetString2(17336), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(17340), FeatureFlags.GetString2(17344), FeatureFlags.GetString2(17344), 1536);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(17348), FeatureFlags.GetString2(17352), FeatureFlags.GetString2(17352), 1166);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(17356), FeatureFlags.GetString2(17360), FeatureFlags.GetString2(17360), 1166);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(17364), FeatureFlags.GetString2(17368), FeatureFlags.GetString2(17368), 1262);
			// Two 5776 rows come before a same-key 1466 row.
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(17372), FeatureFlags.GetString2(17376), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(17380), FeatureFlags.GetString2(17384), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(17388), FeatureFlags.GetString2(17392), FeatureFlags.GetString2(17392), 1466);
			// Fifty-six rows in a row pass 5776 from here. All of them carry 0.
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(17396), FeatureFlags.GetString2(17400), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(17404), FeatureFlags.GetString2(17408), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(17412), FeatureFlags.GetString2(17416), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(17420), FeatureFlags.GetString2(17424), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(17428), FeatureFlags.GetString2(17432), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(17436), FeatureFlags.GetString2(17440), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(17444), FeatureFlags.GetString2(17448), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(17452), FeatureFlags.GetString2(17456), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(17460), FeatureFlags.GetString2(17464), FeatureFlags.GetString2(5776), 0);
			// This row is the 1101st the method adds (index 1100 among its own rows).
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(17468), FeatureFlags.GetString2(17472), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(17476), FeatureFlags.GetString2(17480), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(17484), FeatureFlags.GetString2(17488), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(17492), FeatureFlags.GetString2(17496), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(17500), FeatureFlags.GetString2(17504), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(17508), FeatureFlags.GetString2(17512), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(17516), FeatureFlags.GetString2(17520), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(17524), FeatureFlags.GetString2(17528), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(17532), FeatureFlags.GetString2(17536), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(17540), FeatureFlags.GetString2(17544), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(17548), FeatureFlags.GetString2(17552), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(17556), FeatureFlags.GetString2(17560), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(17564), FeatureFlags.GetString2(17568), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(17572), FeatureFlags.GetString2(17576), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(17580), FeatureFlags.GetString2(17584), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(17588), FeatureFlags.GetString2(17592), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(17596), FeatureFlags.GetString2(17600), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(17604), FeatureFlags.GetString2(17608), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(17612), FeatureFlags.GetString2(17616), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(17620), FeatureFlags.GetString2(17624), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(17628), FeatureFlags.GetString2(17632), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(17636), FeatureFlags.GetString2(17640), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(17644), FeatureFlags.GetString2(17648), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(17652), FeatureFlags.GetString2(17656), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(17660), FeatureFlags.GetString2(17664), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(17668), FeatureFlags.GetString2(17672), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(17676), FeatureFlags.GetString2(17680), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(17684), FeatureFlags.GetString2(17688), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(17692), FeatureFlags.GetString2(17696), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(17700), FeatureFlags.GetString2(17704), FeatureFlags.GetString2(5776), 0);
			// This row reuses third key 17704 from the row above. It adds one fresh key, so the
			// next row's second key is 17712, only 4 higher.
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(17708), FeatureFlags.GetString2(17704), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(17712), FeatureFlags.GetString2(17716), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(17720), FeatureFlags.GetString2(17724), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(17728), FeatureFlags.GetString2(17732), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(17736), FeatureFlags.GetString2(17740), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(17744), FeatureFlags.GetString2(17748), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(17752), FeatureFlags.GetString2(17756), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(17760), FeatureFlags.GetString2(17764), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(17768), FeatureFlags.GetString2(17772), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(17776), FeatureFlags.GetString2(17780), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(17784), FeatureFlags.GetString2(17788), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(17792), FeatureFlags.GetString2(17796), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(17800), FeatureFlags.GetString2(17804), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(17808), FeatureFlags.GetString2(17812), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(17816), FeatureFlags.GetString2(17820), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(17824), FeatureFlags.GetString2(17828), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(17832), FeatureFlags.GetString2(17836), FeatureFlags.GetString2(5776), 0);
			// This same-key row carries 1323, then five 5776 zero rows follow.
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(17840), FeatureFlags.GetString2(17844), FeatureFlags.GetString2(17844), 1323);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(17848), FeatureFlags.GetString2(17852), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(17856), FeatureFlags.GetString2(17860), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(17864), FeatureFlags.GetString2(17868), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(17872), FeatureFlags.GetString2(17876), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(17880), FeatureFlags.GetString2(17884), FeatureFlags.GetString2(5776), 0);
			// Three same-key rows carry 1582, 1675 and 1185. Thirty-six 5776 zero rows follow
			// them.
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(17888), FeatureFlags.GetString2(17892), FeatureFlags.GetString2(17892), 1582);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(17896), FeatureFlags.GetString2(17900), FeatureFlags.GetString2(17900), 1675);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(17904), FeatureFlags.GetString2(17908), FeatureFlags.GetString2(17908), 1185);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(17912), FeatureFlags.GetString2(17916), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(17920), FeatureFlags.GetString2(17924), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(17928), FeatureFlags.GetString2(17932), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(17936), FeatureFlags.GetString2(17940), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(17944), FeatureFlags.GetString2(17948), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(17952), FeatureFlags.GetString2(17956), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(17960), FeatureFlags.GetString2(17964), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(17968), FeatureFlags.GetString2(17972), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(17976), FeatureFlags.GetString2(17980), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(17984), FeatureFlags.GetString2(17988), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(17992), FeatureFlags.GetString2(17996), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(18000), FeatureFlags.GetString2(18004), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(18008), FeatureFlags.GetString2(18012), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(18016), FeatureFlags.GetString2(18020), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(18024), FeatureFlags.GetString2(18028), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(18032), FeatureFlags.GetString2(18036), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(18040), FeatureFlags.GetString2(18044), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(18048), FeatureFlags.GetString2(18052), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(18056), FeatureFlags.GetString2(18060), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(18064), FeatureFlags.GetString2(18068), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(18072), FeatureFlags.GetString2(18076), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(18080), FeatureFlags.GetString2(18084), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(18088), FeatureFlags.GetString2(18092), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(18096), FeatureFlags.GetString2(18100), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(18104), FeatureFlags.GetString2(18108), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(18112), FeatureFlags.GetString2(18116), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(18120), FeatureFlags.GetString2(18124), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(18128), FeatureFlags.GetString2(18132), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(18136), FeatureFlags.GetString2(18140), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(18144), FeatureFlags.GetString2(18148), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(18152), FeatureFlags.GetString2(18156), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(18160), FeatureFlags.GetString2(18164), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(18168), FeatureFlags.GetString2(18172), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(18176), FeatureFlags.GetString2(18180), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(18184), FeatureFlags.GetString2(18188), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(18192), FeatureFlags.GetString2(18196), FeatureFlags.GetString2(5776), 0);
			// This same-key row carries 1177, followed by thirteen 5776 zero rows.
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(18200), FeatureFlags.GetString2(18204), FeatureFlags.GetString2(18204), 1177);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(18208), FeatureFlags.GetString2(18212), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(18216), FeatureFlags.GetString2(18220), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(18224), FeatureFlags.GetString2(18228), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(18232), FeatureFlags.GetString2(18236), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(18240), FeatureFlags.GetString2(18244), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(18248), FeatureFlags.GetString2(18252), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(18256), FeatureFlags.GetString2(18260), FeatureFlags.GetString2(5776), 0);
			// This row is the 1201st the method adds (index 1200 among its own rows).
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(18264), FeatureFlags.GetString2(18268), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(18272), FeatureFlags.GetString2(18276), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(18280), FeatureFlags.GetString2(18284), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(18288), FeatureFlags.GetString2(18292), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(18296), FeatureFlags.GetString2(18300), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(18304), FeatureFlags.GetString2(18308), FeatureFlags.GetString2(5776), 0);
			// This row and the five after it are same-key rows carrying 1349, six in a row.
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(18312), FeatureFlags.GetString2(18316), FeatureFlags.GetString2(18316), 1349);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(18320), FeatureFlags.GetString2(18324), FeatureFlags.GetString2(18324), 1349);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(18328), FeatureFlags.GetString2(18332), FeatureFlags.GetString2(18332), 1349);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(18336), FeatureFlags.GetString2(18340), FeatureFlags.GetString2(18340), 1349);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(18344), FeatureFlags.GetString2(18348), FeatureFlags.GetString2(18348), 1349);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(18352), FeatureFlags.GetString2(18356), FeatureFlags.GetString2(18356), 1349);
			// The last thirty-one rows all pass 5776 and carry 0.
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(18360), FeatureFlags.GetString2(18364), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(18368), FeatureFlags.GetString2(18372), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(18376), FeatureFlags.GetString2(18380), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(18384), FeatureFlags.GetString2(18388), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(18392), FeatureFlags.GetString2(18396), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(18400), FeatureFlags.GetString2(18404), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(18408), FeatureFlags.GetString2(18412), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(18416), FeatureFlags.GetString2(18420), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(18424), FeatureFlags.GetString2(18428), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(18432), FeatureFlags.GetString2(18436), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(18440), FeatureFlags.GetString2(18444), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(18448), FeatureFlags.GetString2(18452), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(18456), FeatureFlags.GetString2(18460), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(18464), FeatureFlags.GetString2(18468), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(18472), FeatureFlags.GetString2(18476), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(18480), FeatureFlags.GetString2(18484), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(18488), FeatureFlags.GetString2(18492), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(18496), FeatureFlags.GetString2(18500), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(18504), FeatureFlags.GetString2(18508), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(18512), FeatureFlags.GetString2(18516), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(18520), FeatureFlags.GetString2(18524), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(18528), FeatureFlags.GetString2(18532), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(18536), FeatureFlags.GetString2(18540), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(18544), FeatureFlags.GetString2(18548), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(18552), FeatureFlags.GetString2(18556), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(18560), FeatureFlags.GetString2(18564), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(18568), FeatureFlags.GetString2(18572), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(18576), FeatureFlags.GetString2(18580), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(18584), FeatureFlags.GetString2(18588), FeatureFlags.GetString2(5776), 0);
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(18592), FeatureFlags.GetString2(18596), FeatureFlags.GetString2(5776), 0);
			// This is the 1243rd and last row the method adds (index 1242 among its own rows). It
			// takes keys 18600 and 18604, and nothing runs after it, so the row count of Records
			// grows by exactly 1243 when the flag is on.
			Records.Rows.Add(FeatureFlags.GetString2(6404), FeatureFlags.GetString2(18600), FeatureFlags.GetString2(18604), FeatureFlags.GetString2(5776), 0);
		}
	}
}
