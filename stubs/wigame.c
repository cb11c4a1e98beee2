/*
 * Stand-in for libwigame.so, the native social and store service that WiGameWrapper binds.
 * The service can't be had here: each call prints one line naming itself and its arguments,
 * and the store's item is never bought. Only wigame_test_set_purchased, which the tests alone
 * call, may mark it bought.
 */
#include <stdarg.h>
#include <stdio.h>
#include <string.h>

static int purchased;
static char calls[16384], copied[16384];
static size_t used;

static void say(const char *format, ...)
{
	char line[512];
	va_list args;
	va_start(args, format);
	vsnprintf(line, sizeof line, format, args);
	va_end(args);
	printf("wigame: %s\n", line);
	fflush(stdout);
	used += snprintf(calls + used, sizeof calls - used, "%s\n", line);
	if (used >= sizeof calls) used = sizeof calls - 1;
}

static const char *text(const char *s) { return s ? s : "(null)"; }

void openWiyunPlaza(void) { say("openWiyunPlaza"); }
void openGamePage(void) { say("openGamePage"); }
void openLeaderboards(void) { say("openLeaderboards"); }
void openLeaderboard(const char *boardId) { say("openLeaderboard %s", text(boardId)); }
void openAchievements(void) { say("openAchievements"); }
void openDiscussion(void) { say("openDiscussion"); }

void submitScore(const char *leaderboardId, int score, const char *blob, int blobLength)
{
	say("submitScore %s %d %s %d", text(leaderboardId), score, text(blob), blobLength);
}

void unlockAchievement(const char *achievementId) { say("unlockAchievement %s", text(achievementId)); }

void sendChallenge(const char *challengeId, const char *boardAlias, int score, const char *blob, int blobLength)
{
	say("sendChallenge %s %s %d %s %d", text(challengeId), text(boardAlias), score, text(blob), blobLength);
}

void sendChallengeResult(const char *challengeToUserId, int result, int score, const char *blob, int blobLength)
{
	say("sendChallengeResult %s %d %d %s %d", text(challengeToUserId), result, score, text(blob), blobLength);
}

void checkPoint(int level, int score, int honor, int time, int count)
{
	say("checkPoint %d %d %d %d %d", level, score, honor, time, count);
}

void purchaseItem(const char *alias) { say("purchaseItem %s", text(alias)); }

int isItemPurchased(const char *alias)
{
	say("isItemPurchased %s -> %s", text(alias), purchased ? "bought" : "unpaid");
	return purchased;
}

/* For the tests only: no game code, example or setting calls these. */
void wigame_test_set_purchased(int bought) { purchased = bought; }

/* The lines printed since the last read. */
const char *wigame_test_calls(void)
{
	memcpy(copied, calls, used + 1);
	used = 0;
	calls[0] = 0;
	return copied;
}
