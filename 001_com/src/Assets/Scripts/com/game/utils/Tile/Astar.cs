/*
 * Finds tile paths on a grid built from map data and answers lookups about map elements.
 * Astar.Init builds a Grid from a MapDataVo. FindPath then snaps the start and end to walkable
 * tiles and runs A* with a binary min-heap of node ids over parallel per-node lists. It rebuilds
 * the tile chain through parent ids and can shorten it by sampling straight lines. Grid answers
 * every walkability question: a tile counts only if its map byte has the low bit set and
 * setApplicationCheck has not blocked it. Init must run before any other Astar call, since
 * FindPath and the ring searches all read grid.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.com.game.utils.Tile {
    /// <summary>
    /// All search state lives in shared fields that reset clears at the start of each FindPath, so
    /// one instance holds one search at a time.
    /// </summary>
    public class Astar {
        private Grid grid;
        private Node endNode;
        private Node startNode;
        /// <summary>
        /// Number of trailing raw-path points the optimizer in getPath leaves out; FindPath sets it
        /// on each call.
        /// </summary>
        private int cut;

        /// <summary>
        /// Binary min-heap of node ids ordered by scoreList; 1-based heap position p is stored at
        /// openList[p-1], so the children of p are 2p and 2p+1.
        /// </summary>
        private List<int> openList;
        /// <summary>
        /// Last id handed out by openNode. Reset sets it to -1 so the first node gets id 0. xList,
        /// yList, fatherList, costList and scoreList are appended together, so each id equals its
        /// position in all of them.
        /// </summary>
        private int openId = -1;
        /// <summary>
        /// Heap size that backNode uses as its bound; openNode and closeNode keep it equal to
        /// openList.Count.
        /// </summary>
        private int openCount;

        /// <summary>
        /// Per-tile flags keyed by y, then x. The inner map holds NODE_OPEN and NODE_CLOSE as 1 or
        /// 0, and NODE_ID as the node's id. A missing entry means the tile has not been reached in
        /// this search.
        /// </summary>
        private Dictionary<int, Dictionary<int, Dictionary<int, int>>> nodeList = new Dictionary<int, Dictionary<int, Dictionary<int, int>>>();
        private List<int> xList = new List<int>();
        private List<int> yList = new List<int>();
        private List<int> fatherList = new List<int>();

        private List<int> costList = new List<int>();
        private List<int> scoreList = new List<int>();

        /// <summary>
        /// These are keys into the inner nodeList map, not state values.
        /// </summary>
        private const int NODE_OPEN = 0;
        private const int NODE_ID = 1;
        private const int NODE_CLOSE = 2;

        /// <summary>
        /// Costs are scaled by 10 so that a diagonal step, about 1.414 straight steps, stays an
        /// integer.
        /// </summary>
        private const int COST_STRAIGHT = 10; //直线代价
        private const int COST_DIAGONAL = 14; //斜线代价

        public Astar() {
            openList = new List<int>();
        }

        /// <summary>
        /// Builds a fresh Grid, so blocks set earlier through setTileWalkable are dropped.
        /// </summary>
        public void Init(MapDataVo vo) {
            reset();
            grid = new Grid(vo);
        }

        /// <summary>
        /// Returns null when either endpoint has no walkable tile within 20 rings, or when the heap
        /// empties before the end tile is closed. Otherwise it returns getPath's points in
        /// start-to-end order.
        /// </summary>
        public List<Vector2> FindPath(Vector2 start, Vector2 end, int cut = 2, bool pathOptimize = true) {
            reset();
            // checkNode snaps a blocked or off-grid point to a walkable tile on the nearest
            // non-empty ring, searching up to 20 rings out.
            startNode = checkNode(start, 20);
            endNode = checkNode(end, 20);
            this.cut = cut;

            if (startNode == null || endNode == null) {
                return null;
            }

            // Arguments are row = y and column = x. The start gets cost 0, score 0 and father 0;
            // as the first node its id is also 0, so it is its own father.
            openNode(startNode.y, startNode.x, 0, 0, 0);
            int endX = endNode.x;
            int endY = endNode.y;

            int currId;
            int currX;
            int currY;
            while (openCount > 0) {
                // The heap root is the open node with the lowest score. closeNode must run right
                // after reading it, since it replaces the root with the last heap entry.
                currId = openList[0];
                currX = xList[currId];
                currY = yList[currId];
                closeNode(currY, currX);

                // The goal test runs when a tile leaves the heap, not when it enters.
                if (currX == endX && currY == endY) {
                    return getPath(startNode.x, startNode.y, currId, pathOptimize);
                }

                // getArounds returns only walkable, unclosed neighbours, so a closed tile is never
                // reopened.
                List<Node> ns = getArounds(currX, currY);

                foreach (Node n in ns) {
                    // The step adds 10 when the neighbour shares x or y with the current tile,
                    // else 14; the estimate is the Manhattan distance times 10. Example: current
                    // tile (2,2) with cost 10, neighbour (3,3), end (6,4) gives cost 24 and score
                    // 24 + (3+1)*10 = 64.
                    int cost = costList[currId] + (n.x == currX || n.y == currY ? COST_STRAIGHT : COST_DIAGONAL);
                    int score = cost + (Mathf.Abs(endX - n.x) + Mathf.Abs(endY - n.y)) * COST_STRAIGHT;

                    // An open tile is re-parented only when the new route is cheaper. Its score
                    // then drops, so sifting it up restores heap order.
                    if (isOpen(n.y, n.x)) {
                        int nodeId = nodeList[n.y][n.x][NODE_ID];

                        if (cost < costList[nodeId]) {
                            costList[nodeId] = cost;
                            scoreList[nodeId] = score;
                            fatherList[nodeId] = currId;
                            // getIndex turns the id into its 1-based heap position.
                            aheadNode(getIndex(nodeId));
                        }
                    } else {
                        // A tile that is neither open nor closed is new to this search.
                        openNode(n.y, n.x, score, cost, currId);
                    }
                }
            }

            // The heap is exhausted, so no walkable route joins the two snapped tiles.
            return null;
        }

        /// <summary>
        /// Follows fatherList from the end id back to the tile at startX,startY. It inserts each
        /// tile's pt at the front so the raw list runs start to end, then optionally thins it.
        /// </summary>
        private List<Vector2> getPath(int startX, int startY, int currId, bool pathOptimize) {

            List<Vector2> readPathList = new List<Vector2>();
            int currX = xList[currId];
            int currY = yList[currId];
            readPathList.Add(grid.getNode(currX, currY).pt);

            while (!(currX == startX && currY == startY)) {
                currId = fatherList[currId];
                currX = xList[currId];
                currY = yList[currId];
                readPathList.Insert(0, grid.getNode(currX, currY).pt);
            }

            // Greedy line-of-sight thinning. From the last kept tile it tries the farthest
            // candidate first and steps back toward it, keeping the first index pathCheck clears.
            // The index right after the last kept one is kept even when blocked, so every pass
            // moves forward.
            if (pathOptimize) {
                List<Vector2> pathList = new List<Vector2>();
                pathList.Add(startNode.pt);
                int lastX = startNode.x;
                int lastY = startNode.y;
                int endIndex = 0;

                // When the raw path has more than cut+1 points, its last cut points are never
                // candidates. Example: 6 points with cut 2 gives startIndex 4, so index 3 is the
                // final target and the result stops two tiles short of the end.
                int startIndex = readPathList.Count;

                if (startIndex > (cut + 1)) {
                    startIndex -= cut;
                }
                bool checkBoo = false;
                int i = startIndex - 1;
                while (i > endIndex) {

                    // The points' x and y are truncated to int and compared as the same kind of
                    // coordinate as startNode.x and startNode.y.
                    if (pathCheck(lastX, lastY, (int)readPathList[i].x, (int)readPathList[i].y) == true || i == (endIndex + 1)) {
                        pathList.Add(readPathList[i]);
                        //判断是否到达终点
                        if (i == (startIndex - 1)) {
                            checkBoo = true;
                            break;
                        }
                        lastX = (int)readPathList[i].x;
                        lastY = (int)readPathList[i].y;
                        endIndex = i;
                        // Setting i to startIndex makes the next pass restart at the farthest
                        // candidate once the decrement below runs.
                        i = startIndex;
                    }

                    i--;
                }

                // With cut of zero or more, each restart keeps endIndex below startIndex-1. Only a
                // one-point raw path skips the loop, and this branch then appends the end tile's
                // pt.
                if (checkBoo == false) {
                    pathList.Add(endNode.pt);
                }

                // Removes the start point seeded above, so the result begins at the first point to
                // move to; a one-point raw path yields just the end's pt.
                if (pathList.Count > 1) {
                    pathList.RemoveAt(0);
                }


                return pathList;
            }


            // Without thinning, the full raw list is returned, including the start tile's pt.
            return readPathList;

        }

        /// <summary>
        /// Samples the segment between two points, in the same units as width, every width/5. It
        /// fails on the first sample whose tile, found by dividing by width and truncating, is
        /// unwalkable, blocked or off-grid. The limit h2 is the length truncated to an integer, but
        /// each sample's fraction is pp/h2, so samples still spread over the whole segment. A
        /// segment shorter than 1 takes no samples and returns true.
        /// </summary>
        public bool checkCanGo(float x1, float y1, float x2, float y2) {
            float width = 0.62225395f;
            float xx = x2 - x1;
            float yy = y2 - y1;
            float h2 = (int)System.Math.Sqrt((float)((y2 - y1) * (y2 - y1) + (x2 - x1) * (x2 - x1)));
            float pp = 0;
            float dt = width / 5;
            float index = 0;
            float xpos;
            float ypos;
            while ((pp = pp + dt) <= h2) {
                index = pp / h2;
                ypos = index * yy + y1;
                xpos = index * xx + x1;
                if ((xx > 0 && xpos > x2 || xx < 0 && xpos < x2)) {
                    xpos = x2;
                }
                if ((yy > 0 && ypos > y2 || yy < 0 && ypos < y2)) {
                    ypos = y2;
                }
                if (grid.getNode((int)(xpos / width), (int)(ypos / width)) == null) {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Samples like checkCanGo, but takes tile coordinates, turns each into its tile's centre
        /// (index times width plus half) and steps half a tile. Example: tiles (0,0) to (3,0) span
        /// x 0.311 to 2.178, a length of 1.867 truncated to h2 = 1. Samples at fractions 0.311,
        /// 0.622 and 0.933 land on x tiles 1, 2 and 3.
        /// </summary>
        private bool pathCheck(float fx1, float fy1, float fx2, float fy2) {
            float width = 0.62225395f;
            float half = width / 2;
            float x1 = fx1 * width + half;
            float y1 = fy1 * width + half;
            float x2 = fx2 * width + half;
            float y2 = fy2 * width + half;
            float xx = x2 - x1;
            float yy = y2 - y1;
            float h2 = (int)System.Math.Sqrt((float)((y2 - y1) * (y2 - y1) + (x2 - x1) * (x2 - x1)));
            float pp = 0;
            float dt = half;
            float index = 0;
            float xpos;
            float ypos;
            while ((pp = pp + dt) <= h2) {
                index = pp / h2;
                ypos = index * yy + y1;
                xpos = index * xx + x1;
                if ((xx > 0 && xpos > x2 || xx < 0 && xpos < x2)) {
                    xpos = x2;
                }
                if ((yy > 0 && ypos > y2 || yy < 0 && ypos < y2)) {
                    ypos = y2;
                }
                if (grid.getNode((int)(xpos / width), (int)(ypos / width)) == null) {
                    return false;
                }
            }
            return true;
        }

        /***
        * 小顶堆中找一点
        ***/
        private int getIndex(int checkingId) {
            // Linear search over the heap, so each cost update costs time in proportion to the
            // number of open nodes; callers pass only open ids.
            return openList.IndexOf(checkingId) + 1;
        }

        /// <summary>
        /// Stores the inverse in the grid's block table. False hides the tile from getNode and
        /// every search, and true lifts the block. Tiles whose map byte lacks the low bit stay
        /// unwalkable either way, and out-of-range coordinates are ignored.
        /// </summary>
        public void setTileWalkable(int x, int y, bool value) {
            grid.setApplicationCheck(x, y, !value);
        }

        /// <summary>
        /// True only for an in-range tile that has a map node and no block.
        /// </summary>
        public bool getTileWalkable(int x, int y) {
            return grid.getNode(x, y) != null;
        }

        /// <summary>
        /// Here row carries x and column carries y: FindPath passes (currX, currY), grid.getNode
        /// takes (x, y), and isClosed(column, row) keys nodeList by y, then x, as openNode does.
        /// The four orthogonal neighbours come first. Each diagonal is added only when at least one
        /// of its two flanking orthogonal tiles is walkable, so a move may pass one blocked tile
        /// but not squeeze between two.
        /// </summary>
        private List<Node> getArounds(int row, int column) {
            List<Node> surroundings = new List<Node>();

            column++;
            Node right = grid.getNode(row, column);
            // The check flags record walkability only, not closed state, so a closed orthogonal
            // tile still lets its diagonals through.
            bool rightCheck = right != null;
            if (rightCheck == true && isClosed(column, row) == false) {
                surroundings.Add(right);
            }

            column -= 2;
            Node left = grid.getNode(row, column);
            bool leftCheck = left != null;
            if (leftCheck == true && isClosed(column, row) == false) {
                surroundings.Add(left);
            }

            column++;
            row++;
            Node front = grid.getNode(row, column);
            bool frontCheck = front != null;
            if (frontCheck == true && isClosed(column, row) == false) {
                surroundings.Add(front);
            }

            row -= 2;
            Node back = grid.getNode(row, column);
            bool backCheck = back != null;
            if (backCheck == true && isClosed(column, row) == false) {
                surroundings.Add(back);
            }

            // The running offsets visit (x+1,y+1), (x+1,y-1), (x-1,y-1) and (x-1,y+1), in that
            // order.
            column++;
            row += 2;
            if (rightCheck == true || frontCheck == true) {
                if (isClosed(column, row) == false) {
                    Node corner = grid.getNode(row, column);
                    if (corner != null) {
                        surroundings.Add(corner);
                    }
                }
            }

            column -= 2;
            if (leftCheck == true || frontCheck == true) {
                if (isClosed(column, row) == false) {
                    Node corner = grid.getNode(row, column);
                    if (corner != null) {
                        surroundings.Add(corner);
                    }
                }
            }


            row -= 2;
            if (leftCheck == true || backCheck == true) {
                if (isClosed(column, row) == false) {
                    Node corner = grid.getNode(row, column);
                    if (corner != null) {
                        surroundings.Add(corner);
                    }
                }
            }

            column += 2;
            if (rightCheck == true || backCheck == true) {
                if (isClosed(column, row) == false) {
                    Node corner = grid.getNode(row, column);
                    if (corner != null) {
                        surroundings.Add(corner);
                    }
                }
            }

            return surroundings;
        }

        /// <summary>
        /// Arguments are y, then x, matching nodeList; a tile not reached in this search counts as
        /// not closed.
        /// </summary>
        private bool isClosed(int row, int column) {
            if (nodeList.ContainsKey(row) == false) {
                return false;
            }

            if (nodeList[row].ContainsKey(column) == false) {
                return false;
            }

            return nodeList[row][column].ContainsKey(NODE_CLOSE) && nodeList[row][column][NODE_CLOSE] == 1;
        }

        /// <summary>
        /// Same lookup as isClosed but for the open flag; an unreached tile is not open.
        /// </summary>
        private bool isOpen(int row, int column) {
            if (nodeList.ContainsKey(row) == false) {
                return false;
            }

            if (nodeList[row].ContainsKey(column) == false) {
                return false;
            }

            return nodeList[row][column].ContainsKey(NODE_OPEN) && nodeList[row][column][NODE_OPEN] == 1;
        }

        /// <summary>
        /// Empties every per-search structure; grid and its blocks are kept.
        /// </summary>
        private void reset() {
            openId = -1;
            openCount = 0;
            xList.Clear();
            yList.Clear();
            nodeList.Clear();
            fatherList.Clear();
            costList.Clear();
            scoreList.Clear();
            openList.Clear();
        }

        /// <summary>
        /// Must be called only for the heap root. It marks the tile closed, overwrites openList[0]
        /// with the last entry and sifts it down, which discards the id that sat at the root.
        /// </summary>
        private void closeNode(int row, int column) {
            openCount--;
            nodeList[row][column][NODE_OPEN] = 0;
            nodeList[row][column][NODE_CLOSE] = 1;

            // With nothing left open, the heap is emptied instead of sifted.
            if (openCount <= 0) {
                openCount = 0;
                openList.Clear();
            } else {
                openList[0] = openList[openList.Count - 1];
                openList.RemoveAt(openList.Count - 1);

                backNode();
            }
        }
        /***向下迭代***/
        private void backNode() {
            int parent = 1;
            while (true) {
                int target = parent;
                int left = target << 1;

                if (left <= openCount) {
                    if (getScore(parent) > getScore(left)) {
                        parent = left;
                    }

                    int right = left + 1;

                    if (right <= openCount) {
                        if (getScore(parent) > getScore(right)) {
                            parent = right;
                        }
                    }
                }

                if (target == parent) {
                    break;
                } else {
                    int temp = openList[target - 1];
                    openList[target - 1] = openList[parent - 1];
                    openList[parent - 1] = temp;
                }
            }
        }

        /// <summary>
        /// Appends a new id to the heap tail and to the parallel lists, marks the tile open with
        /// that id, and sifts it up. The tile's flag map is replaced, so FindPath calls this only
        /// for tiles that are neither open nor closed.
        /// </summary>
        private void openNode(int row, int column, int score, int cost, int fatherNode) {
            openId++;
            openCount++;

            openList.Add(openId);
            xList.Add(column);
            yList.Add(row);

            if (nodeList.ContainsKey(row) == false) {
                nodeList.Add(row, new Dictionary<int, Dictionary<int, int>>());
            }

            nodeList[row][column] = new Dictionary<int, int>();

            nodeList[row][column][NODE_OPEN] = 1;
            nodeList[row][column][NODE_ID] = openId;
            fatherList.Add(fatherNode);

            scoreList.Add(score);
            costList.Add(cost);

            aheadNode(openCount);
        }

        /*** 向上迭代***/
        private void aheadNode(int index) {
            int temp;
            int score = getScore(index);
            while (index > 1) {
                int parentHalf = index >> 1;

                if (score < getScore(parentHalf)) {
                    temp = openList[index - 1];
                    openList[index - 1] = openList[parentHalf - 1];
                    openList[parentHalf - 1] = temp;

                    index = parentHalf;
                } else {
                    break;
                }
            }
        }

        /// <summary>
        /// Score of the id held at 1-based heap position index.
        /// </summary>
        private int getScore(int index) {
            return scoreList[openList[index - 1]];
        }

        /// <summary>
        /// Checks square rings of radius 1 to 3 around (x,y) and returns a random walkable tile
        /// from the first non-empty ring, or null. Unity's integer Random.Range excludes its upper
        /// bound, so the draw covers indices 0 to Count-2, and gives 0 when the ring holds one
        /// tile.
        /// </summary>
        public Node getArround(int x, int y) {
            Vector2 pt = new Vector2(x, y);
            int cycle;
            List<Node> outLine;
            int index;

            for (cycle = 1; cycle <= 3; cycle++) {
                outLine = getOutLine(pt, cycle);
                if (outLine.Count > 0) {
                    index = Random.Range(0, outLine.Count - 1);
                    return outLine[index];
                }
            }

            return null;
        }

        /// <summary>
        /// Returns the tile under the point when it is walkable. Otherwise it returns the first
        /// tile of the nearest non-empty ring within cycle rings, which, by getOutLine's order, has
        /// the smallest x, then the smallest y.
        /// </summary>
        public Node checkNode(Vector2 endPt, int cycle = int.MaxValue) {
            Node node = grid.getNode((int)endPt.x, (int)endPt.y);
            if (node != null) {
                return node;
            }

            int i;
            List<Node> outLine;
            for (i = 1; i <= cycle; i++) {
                outLine = getOutLine(endPt, i);
                if (outLine.Count > 0) {
                    return outLine[0];
                }
            }
            return null;
        }

        /// <summary>
        /// Scans the square from pt-cycle to pt+cycle, x outer and y inner, and keeps walkable
        /// tiles whose x or y offset from pt is exactly cycle. Example: pt (5,5) with cycle 1 scans
        /// x and y from 4 to 6 and keeps up to 8 tiles, skipping (5,5). Offsets are truncated
        /// toward zero before the test.
        /// </summary>
        private List<Node> getOutLine(Vector2 pt, int cycle = 1) {
            List<Node> outLine = new List<Node>();
            for (int tx = (int)(pt.x - cycle); tx <= pt.x + cycle; tx++) {
                for (int ty = (int)(pt.y - cycle); ty <= pt.y + cycle; ty++) {
                    Node tempNode = grid.getNode(tx, ty);
                    if (tempNode != null) {
                        int offx = Mathf.Abs((int)(tempNode.x - pt.x));
                        int offy = Mathf.Abs((int)(tempNode.y - pt.y));
                        if (offx == cycle || offy == cycle) {
                            outLine.Add(tempNode);
                        }
                    }
                }

            }
            return outLine;
        }
    }

    /// <summary>
    /// Walkability map indexed [x, y]. nodes holds a Node only for tiles whose map byte has the low
    /// bit set, and applicationCheck marks tiles blocked at run time.
    /// </summary>
    public class Grid {
        public static double STRAIGHT_COST = 1.0;
        public static double DIAG_COST = System.Math.Sqrt(2d);

        private Node startNode;
        private Node endNode;

        public int tileRow;
        public int tileCol;
        private int type;

        protected Node[,] nodes;
        protected bool[,] applicationCheck;

        public Grid(MapDataVo vo) {
            this.tileRow = vo.tileRow;
            this.tileCol = vo.tileCol;
            // nodes and applicationCheck are indexed [column, row], while vo.tiles is indexed
            // [row, column]; each Node gets column as x and row as y.
            this.nodes = new Node[this.tileCol, tileRow];
            applicationCheck = new bool[tileCol, this.tileRow];
            for (int column = 0; column < vo.tileCol; column++) {
                for (int row = 0; row < vo.tileRow; row++) {
                    if ((vo.tiles[row, column] & 1) == 1) {
                        nodes[column, row] = new Node(column, row);
                    }
                }
            }
        }

        public void setApplicationCheck(int x, int y, bool value) {
            if (x >= 0 && x < this.tileCol && y >= 0 && y < this.tileRow) {
                applicationCheck[x, y] = value;
            }
        }

        /// <summary>
        /// Returns null for an out-of-range, blocked or non-walkable tile; every walkability test
        /// in Astar goes through here.
        /// </summary>
        public Node getNode(int x, int y) {
            if (x >= 0 && x < this.tileCol && y >= 0 && y < this.tileRow) {
                if (applicationCheck[x, y]) {
                    return null;
                } else {
                    return nodes[x, y];
                }
            }
            return null;
        }
    }

    /// <summary>
    /// Map description: size in tiles, the tile byte table Grid reads, and the element and transfer
    /// lists. Its lookups scan the arrays in order and return the first match, or null.
    /// </summary>
    [System.Serializable]
    public class MapDataVo {
        public int map_id;
        public string name;
        public uint imageLinkId;
        public int tileRow;
        public int tileCol;
        public int offsetX;
        public int offsetY;
        public int width;
        public int height;
        public byte[,] tiles;
        public MapElementVo[] elements;
        public MapTransferVo[] transfers;
        public MapElementVo[] barriers;

        /// <summary>
        /// First element with itemType 1 (ItemTypeConstant.PLAYGROUND) and id 10000
        /// (BackGroundTypeConst.START_POINT).
        /// </summary>
        public MapElementVo getStartPointVo() {
            MapElementVo vo;
            for (int i = 0; i < elements.Length; i++) {
                vo = elements[i];
                if (vo.itemType == 1 && vo.id == 10000) {
                    return vo;
                }
            }

            return null;
        }

        /// <summary>
        /// Nearest MONSTER element by straight-line distance to (x, 0, z), so the caller's y counts
        /// toward the distance. On a tie the earlier element is kept, and Vector3.zero is returned
        /// when there is no monster.
        /// </summary>
        public Vector3 GetNearestMonsterPosition(Vector3 position) {
            float len = float.MaxValue;
            Vector3 toPosition = Vector3.zero;
            for (int i = 0; i < this.elements.Length; i++) {
                if (this.elements[i].itemType == ItemTypeConstant.MONSTER) {
                    Vector3 monsterPosition = new Vector3(this.elements[i].x, 0, this.elements[i].z);
                    float tLen = Vector3.Distance(position, monsterPosition);
                    if (tLen < len) {
                        toPosition = monsterPosition;
                        len = tLen;
                    }
                }

            }
            return toPosition;
        }


        /// <summary>
        /// Counts monster elements whose SysMonsterVo row has must_kill set; with isExceptMyGroup,
        /// rows with camp 1 are left out. Element ids are cast to uint for the lookup.
        /// </summary>
        public int getMonstersInMap(bool isExceptMyGroup) {
            int num = 0;
            global::com.game.data.SysMonsterVo monsterVo;
            for (int i = 0; i < this.elements.Length; i++) {
                if (this.elements[i].itemType == ItemTypeConstant.MONSTER) {
                    monsterVo = global::com.game.manager.BaseDataMgr.instance.GetDataById<global::com.game.data.SysMonsterVo>(((uint)this.elements[i].id));
                    if (!monsterVo.must_kill) {
                        continue;
                    }

                    if (isExceptMyGroup) {
                        if (monsterVo.camp != 1) {
                            num++;
                        }
                    } else {
                        num++;
                    }
                }
            }
            return num;
        }

        /// <summary>
        /// Same scan as getStartPointVo, but for id 10001 (BackGroundTypeConst.END_POINT).
        /// </summary>
        public MapElementVo getEndPointVo() {

            MapElementVo vo;
            for (int i = 0; i < elements.Length; i++) {
                vo = elements[i];
                if (vo.itemType == 1 && vo.id == 10001) {
                    return vo;
                }
            }

            return null;
        }

        /// <summary>
        /// Returns null, not an empty list, when no element is BACKGROUD, so callers must check for
        /// null.
        /// </summary>
        public List<MapElementVo> getMapBackGroundVos() {
            List<MapElementVo> dynamicItemVos = null;

            for (int i = 0; i < elements.Length; i++) {
                if (elements[i].itemType == ItemTypeConstant.BACKGROUD) {
                    if (dynamicItemVos == null) {
                        dynamicItemVos = new List<MapElementVo>();
                    }
                    dynamicItemVos.Add(elements[i]);
                }
            }

            return dynamicItemVos;
        }

        /// <summary>
        /// First transfer whose SysTransPosVo row has type 1; ids with no row are skipped.
        /// getTransPointVo does the same for type 2.
        /// </summary>
        public MapTransferVo getCopyPointVo() {
            if (transfers == null || transfers.Length <= 0) {
                return null;
            }

            for (int i = 0; i < this.transfers.Length; i++) {
                var transPosVos = global::com.game.manager.BaseDataMgr.instance.GetDataById<global::com.game.data.SysTransPosVo>(((uint)this.transfers[i].id));
                if (transPosVos != null) {
                    if (transPosVos.type == 1) {
                        return this.transfers[i];
                    }
                }
            }

            return null;
        }

        public MapTransferVo getTransPointVo() {
            if (transfers == null || transfers.Length <= 0) {
                return null;
            }

            for (int i = 0; i < this.transfers.Length; i++) {
                var transPosVos = global::com.game.manager.BaseDataMgr.instance.GetDataById<global::com.game.data.SysTransPosVo>(((uint)this.transfers[i].id));
                if (transPosVos != null) {
                    if (transPosVos.type == 2) {
                        return this.transfers[i];
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Matches the transfer's own id directly, with no table lookup.
        /// </summary>
        public MapTransferVo getTransferVoById(int id) {
            if (transfers == null || transfers.Length <= 0) {
                return null;
            }

            for (int i = 0; i < this.transfers.Length; i++) {
                if (this.transfers[i].id == id) {
                    return this.transfers[i];
                }
            }

            return null;
        }

        /// <summary>
        /// First element of type 3 (ItemTypeConstant.BORN_POINT), whatever its id.
        /// </summary>
        public MapElementVo getBornPointVo() {
            MapElementVo vo;
            for (int i = 0; i < elements.Length; i++) {
                vo = elements[i];
                if (vo.itemType == 3) {
                    return vo;
                }
            }

            return null;
        }
    }

    /// <summary>
    /// Serialized element record; MapDataVo compares itemType against ItemTypeConstant values and,
    /// for itemType 1, id against BackGroundTypeConst ids.
    /// </summary>
    [System.Serializable]
    public class MapElementVo {
        public int id;
        public int tx;
        public int ty;
        public float x;
        public float z;
        public int itemType;
        public string avatarId;
        public int monsterGroup;
        public int monsterBarrierGroup;
        public float openPtX;
        public float openPtZ;
        public float openEndPtX;
        public float openEndPtZ;
        public float openPtDistance;
        public float barrierPt1X;
        public float barrierPt1Z;
        public float barrierPt2X;
        public float barrierPt2Z;
        public int[] barriersX;
        public int[] barriersZ;
    }

    /// <summary>
    /// itemType values that MapDataVo compares against; it uses some by name and 1 and 3 as
    /// literals.
    /// </summary>
    public class ItemTypeConstant {
        public const int BACKGROUD = 0;

        public const int PLAYGROUND = 1;

        public const int TURN_POINT = 2;

        public const int BORN_POINT = 3;

        public const int NPC = 4;

        public const int MONSTER = 5;
    }

    /// <summary>
    /// Element ids; START_POINT and END_POINT equal the literals that getStartPointVo and
    /// getEndPointVo compare.
    /// </summary>
    public class BackGroundTypeConst {

        /*
         * 起始点
         */
        public const int START_POINT = 10000;
        /*
         * 终点
         */
        public const int END_POINT = 10001;

        /*
         * 地图传送点
         */
        public const int ITME_20000 = 20000;

        /*
         * 副本传送点
         */
        public const int ITME_20001 = 20001;
    }

}
